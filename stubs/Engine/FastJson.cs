// Stand-in for the part of the fastJSON library that src/fastJSON names but does not hold.
namespace fastJSON
{
    public sealed class Reflection
    {
        public delegate object GenericGetter(object obj);
    }
}
