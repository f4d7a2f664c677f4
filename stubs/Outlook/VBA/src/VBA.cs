// Stand-in for the VBA type library (the Visual Basic runtime's Collection object behind MOM's
// CategoriesCollection), which cannot be had here. It holds only the members 008 calls: Count() and
// the 1-based Item(ref Index); CollectionClass is the collection the MOM stand-in hands out.
namespace VBA
{
    public interface Collection
    {
        object Item(ref object Index);

        int Count();
    }

    public class CollectionClass : Collection
    {
        readonly System.Collections.Generic.List<object> items;

        public CollectionClass(System.Collections.Generic.IEnumerable<object> items)
        {
            this.items = new System.Collections.Generic.List<object>(items);
        }

        public object Item(ref object Index) { return items[System.Convert.ToInt32(Index) - 1]; }

        public int Count() { return items.Count; }
    }
}
