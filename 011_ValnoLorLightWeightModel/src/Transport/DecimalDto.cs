/*
 * Wraps an optional decimal for protobuf as two 64-bit fields plus a presence flag. Serializing
 * reads the wrapped value's bits through the Lo and Hi getters. Deserializing fills the separate
 * lo, mid, hi, sign and scale fields through the setters and marks the struct deserialized, after
 * which DecimalValue rebuilds the decimal from them.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using ICSharpCode.SharpZipLib.Zip.Compression;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using System;
using System.Runtime.CompilerServices;

namespace ValnoLor.LightWeightModel.Transport
{
	[ProtoContract]
	public struct DecimalDto
	{
		private bool hasValue;

		private readonly decimal theValue;

		private bool deserialized;

		private int lo;

		private int mid;

		private int hi;

		private bool isNeg;

		private byte scale;

		[ProtoMember(1)]
		public ulong Lo
		{
			get
			{
				int[] bits = decimal.GetBits(this.theValue);
				// Puts the middle 32 bits above the low 32 bits; the mask stops bits[0] from
				// sign-extending.
				return (ulong)bits[1] << 32 | (ulong)bits[0] & 0xFFFFFFFFUL;
			}
			set
			{
				ulong num = value;
				this.lo = (int)(num & 0xFFFFFFFFUL);
				this.mid = (int)(num >> 32 & 0xFFFFFFFFUL);
				this.deserialized = true;
			}
		}

		[ProtoMember(2)]
		public ulong Hi
		{
			get
			{
				int[] bits = decimal.GetBits(this.theValue);
				// The upper word is bits[2]; the lower word holds scale in bits 1-8, taken from
				// bits 16-23 of bits[3] by shifting right 15, and sign in bit 0. Example: -1.5 has
				// scale 1 and is negative, giving a lower word of 3.
				return (ulong)bits[2] << 32 | (ulong)((long)(bits[3] >> 15 & 510) | ((long)bits[3] >> 31 & 1L));
			}
			set
			{
				ulong num = value;
				this.hi = (int)(num >> 32 & 0xFFFFFFFFUL);
				uint num2 = (uint)(num & 0xFFFFFFFFUL);
				this.isNeg = ((num2 & 1u) == 1u);
				this.scale = (byte)((num2 & 510u) >> 1);
				this.deserialized = true;
			}
		}

		[ProtoMember(3)]
		public bool HasValue
		{
			get
			{
				return this.hasValue;
			}
			set
			{
				this.hasValue = value;
			}
		}

		public decimal DecimalValue
		{
			get
			{
				// Until a setter runs, the constructor's value is returned; HasValue is not
				// checked, so a valueless instance yields zero.
				return this.deserialized ? new decimal(this.lo, this.mid, this.hi, this.isNeg, this.scale) : this.theValue;
			}
		}

		public DecimalDto(decimal? d)
		{
			if (d.HasValue)
			{
				this.hasValue = true;
				this.theValue = d.Value;
			}
			else
			{
				this.hasValue = false;
				this.theValue = default(decimal);
			}
			this.hi = (this.mid = (this.lo = 0));
			this.isNeg = false;
			this.scale = 0;
			this.deserialized = false;
		}

		public static implicit operator decimal(DecimalDto rhs)
		{
			return rhs.DecimalValue;
		}

		public static implicit operator decimal?(DecimalDto rhs)
		{
			decimal? result;
			// HasValue false maps to null rather than zero.
			if (!rhs.HasValue)
			{
				decimal? nullable = default(decimal?);
				result = nullable;
			}
			else
			{
				result = rhs.DecimalValue;
			}
			return result;
		}

		public static implicit operator DecimalDto(decimal? d)
		{
			return new DecimalDto(d);
		}

		public override bool Equals(object obj)
		{
			return obj is DecimalDto && this.Equals((DecimalDto)obj);
		}

		private bool Equals(DecimalDto other)
		{
			return this.HasValue == other.HasValue && this.DecimalValue == other.DecimalValue;
		}

		public override int GetHashCode()
		{
			if (!this.hasValue)
			{
				return default(decimal).GetHashCode();
			}
			return this.DecimalValue.GetHashCode();
		}
	}
}
