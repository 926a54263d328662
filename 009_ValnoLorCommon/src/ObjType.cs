/*
 * Numbers one-byte type tags from 0 to 18, running from null through primitives, strings, dates
 * and arrays to a catch-all otherType.
 */
namespace ValnoLor.Common
{
	internal enum ObjType : byte
	{
		nullType = 0,
		boolType = 1,
		byteType = 2,
		uint16Type = 3,
		uint32Type = 4,
		uint64Type = 5,
		sbyteType = 6,
		int16Type = 7,
		int32Type = 8,
		int64Type = 9,
		charType = 10,
		stringType = 11,
		singleType = 12,
		doubleType = 13,
		decimalType = 14,
		dateTimeType = 15,
		byteArrayType = 16,
		charArrayType = 17,
		otherType = 18,
	}
}
