public static class GenericExtension
{
    public static void Swap<T>(ref T a, ref T b)
    {
        var temp = a;
        a = b;
        b = temp;
    }

    public static void SwapList<T>(T[] list, int a, int b)
    {
        Swap(ref list[a], ref list[b]);
    }

    /// <summary>
    /// Puts item at index, and hands back in item what stood there.
    /// </summary>
    public static void Replace<T>(T[] list, ref T item, int index)
    {
        Swap(ref list[index], ref item);
    }
}
