/*
 * Declares string-conversion delegates and a pair linking a member name to its getter.
 */
using System.Security;

namespace fastJSON
{
    public delegate object Deserialize(string data);
    public delegate string Serialize(object data);

    internal struct Getters
    {
        public string Name;
        public Reflection.GenericGetter Getter;
    }
}
