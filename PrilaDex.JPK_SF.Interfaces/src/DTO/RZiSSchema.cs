/*
 * Immutable pair of a unit number and a name identifying an RZiS schema, set only through the
 * constructor.
 */
using PrilaDex.JPK_SF.Interfaces.DTO;

namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    public class RZiSSchema
    {
        private readonly int unit;
        private readonly string name;

        public RZiSSchema(int unit, string name)
        {
            this.unit = unit;
            this.name = name;
        }

        public int Unit { get { return unit; } }

        public string Name { get { return name; } }
    }
}
