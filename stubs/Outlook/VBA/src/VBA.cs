// Stand-in for the VBA type library (the Visual Basic runtime's Collection object behind MOM's
// CategoriesCollection), which cannot be had here. It holds only the members 008 calls: Count() and
// the 1-based Item(ref Index).
namespace VBA
{
    public interface Collection
    {
        object Item(ref object Index);

        int Count();
    }
}
