using System.Runtime.InteropServices;

// The native types that Module.cs names. They hold no fields: Module.cs and the wrapper reach
// their members by offset, in the MSVC 32-bit layouts, so only their sizes are given here.

namespace std
{
    // Allocators, iterator tags and list bases: empty.
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct _String_base { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct allocator { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct char_allocator { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct point_allocator { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct _String_val { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct point_list_base { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct point_list_value { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct point_node_allocator { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct point_link_allocator { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct item_allocator { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct item_list_base { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct item_node_allocator { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct item_list_value { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct item_link_allocator { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct forward_iterator_tag { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct bidirectional_iterator_tag { }

    // std::string: chars inline at 4 while capacity < 16, else pointer at 4; size at 20; capacity at 24.
    [StructLayout(LayoutKind.Sequential, Size = 28)] internal struct basic_string { }

    [StructLayout(LayoutKind.Sequential, Size = 40)] internal struct logic_error { }

    // list<AutoScanItem>: head node pointer at 4, size at 8; an iterator is a node pointer.
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct item_list
    {
        [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct iterator { }
        [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct const_iterator { }
    }

    // list<ItemPOINT>: the same layout.
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct point_list
    {
        [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct iterator { }
        [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct const_iterator { }
    }

    // List nodes: next at 0, previous at 4, value at 8.
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct point_list_storage
    {
        [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct _Node { }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct item_list_storage
    {
        [StructLayout(LayoutKind.Sequential, Size = 64)] internal struct _Node { }
    }
}

// The AutoScanLib stand-in's own state (stubs/AutoScanLib.c); the wrapper only allocates it.
[StructLayout(LayoutKind.Sequential, Size = 40)]
internal struct CUnmanagedAutoScan
{
    // The vtable pointer.
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CFeedback { }
}

// Size at 0, Selected at 4, iBckRoi 8, ObjID 12, InteriorFlag 16, Frame 20, RegionNum 24,
// RegionBelongTo 28, dProbability (double) 32, list<ItemPOINT> outline 40.
[StructLayout(LayoutKind.Sequential, Size = 56)] internal struct AutoScanItem { }

// x at 0, y at 4.
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ItemPOINT { }

// The vtable pointer at 0, the GC handle (gcroot) at 4.
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct Feedback { }

[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct gcroot { }

[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct exception { }

[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct _s__ThrowInfo { }

// The settings' fields in order, 4 bytes each (bool padded), strings as std::string.
[StructLayout(LayoutKind.Sequential, Size = 96)] internal struct tagPixelLevel { }
[StructLayout(LayoutKind.Sequential, Size = 52)] internal struct tagSubImage { }
[StructLayout(LayoutKind.Sequential, Size = 48)] internal struct tagObject { }
