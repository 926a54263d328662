/*
 * Gives string-backed id types value equality, ordinal ordering and hashing by their text, so ids
 * can serve as dictionary keys and be compared with plain strings.
 */
using System;

namespace ValnoLor.Common.IdTypes
{
    /// <summary>
    /// An id held as text: equal to another id or a plain string with the same text, ordered and
    /// hashed by the text.
    /// </summary>
    public abstract class StringId<T> : IComparable where T : StringId<T>
    {
        public string Value { get; set; }

        public override bool Equals(object obj)
        {
            var id = obj as StringId<T>;
            // Only ids of the same T match; a BookieMatchId never equals a WebRequestId with the
            // same text.
            if (id != null) return Value == id.Value;
            var text = obj as string;
            return text != null && Value == text;
        }

        public override int GetHashCode()
        {
            // Uses the string's own hash, so an id and an equal string hash alike; a null Value
            // hashes to 0.
            return Value == null ? 0 : Value.GetHashCode();
        }

        public int CompareTo(object obj)
        {
            var id = obj as StringId<T>;
            var text = id != null ? id.Value : obj as string;
            // A null argument, or one that is neither a string nor an id of this type, throws
            // here.
            if (id == null && !(obj is string))
                throw new ArgumentException("Not comparable with " + typeof(T).Name, "obj");
            return string.CompareOrdinal(Value, text);
        }

        public override string ToString()
        {
            return Value;
        }

        /// <summary>
        /// Checks for null first, so == on two null references gives true without calling Equals on
        /// null.
        /// </summary>
        public static bool operator ==(StringId<T> a, StringId<T> b) { return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b); }
        public static bool operator !=(StringId<T> a, StringId<T> b) { return !(a == b); }
        public static bool operator <(StringId<T> a, StringId<T> b) { return a.CompareTo(b) < 0; }
        public static bool operator >(StringId<T> a, StringId<T> b) { return a.CompareTo(b) > 0; }
        public static bool operator <=(StringId<T> a, StringId<T> b) { return a.CompareTo(b) <= 0; }
        public static bool operator >=(StringId<T> a, StringId<T> b) { return a.CompareTo(b) >= 0; }
    }
}
