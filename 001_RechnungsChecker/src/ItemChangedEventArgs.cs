/*
 * Event data that carries one integer index, which can be changed after construction.
 */
using System;

namespace RechnungsChecker;

public class ItemChangedEventArgs : EventArgs
{
    public int Index { get; set; }

    public ItemChangedEventArgs(int index)
    {
        Index = index;
    }
}
