/*
 * Pairs a bonus type enum value with an optional display name for text output.
 */
using ValnoLor.Calculate.Common;

namespace ValnoLor.Common
{
    public class BonusType
    {
        public BonusTypeEnum Type { get; set; }
        public string DisplayName { get; set; }

        public override string ToString()
        {
            // Only a null DisplayName falls back to the enum name; an empty one is returned.
            return this.DisplayName ?? this.Type.ToString();
        }
    }
    
}
