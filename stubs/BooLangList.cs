// Stand-in for Boo.Lang.List<T> (the package is not served): a plain generic list.
namespace Boo.Lang
{
    public class List<T> : System.Collections.Generic.List<T> { }
}
