using System.Collections.Generic;
using PrilaDex.JPK_SF.Interfaces.DTO;

namespace PrilaDex.JPK_SF.Interfaces.Helpers
{
    /// <summary>
    /// Two choices are equal when Choice, Group, Parent and SchemaParent all match, so a list can be
    /// deduplicated by content instead of by reference.
    /// </summary>
    public class JPK_SF_CreParamElementChoiceComparer : IEqualityComparer<ElementChoice>
    {
        public bool Equals(ElementChoice x, ElementChoice y)
        {
            if (ReferenceEquals(x, y))
                return true;

            if (x == null || y == null)
                return false;

            return object.Equals(x.Choice, y.Choice) && object.Equals(x.Group, y.Group) && object.Equals(x.Parent, y.Parent) && object.Equals(x.SchemaParent, y.SchemaParent);
        }

        public int GetHashCode(ElementChoice elementChoice)
        {
            int choiceHash = elementChoice.Choice == null ? 0 : elementChoice.Choice.GetHashCode();
            int groupHash = elementChoice.Group == null ? 0 : elementChoice.Group.GetHashCode();
            int parentHash = elementChoice.Parent == null ? 0 : elementChoice.Parent.GetHashCode();

            // XOR of the three hashes is order-insensitive, so swapped values can collide; Equals
            // still tells such choices apart.
            return choiceHash ^ groupHash ^ parentHash;
        }
    }
}
