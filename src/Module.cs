using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;

internal unsafe partial class Module
{
    /// <summary>
    /// Native entry points below run without the managed security stack walk; every pointer passed
    /// must stay valid for the whole call.
    /// </summary>
    [DllImport("libc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* memmove(void* dest, void* src, uint count);

    [DllImport("AutoScanLib")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void delete(void* p);

    [DllImport("AutoScanLib")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* @new(uint size);

    [DllImport("AutoScanLib")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern CUnmanagedAutoScan.CFeedback* ConstructFeedback(CUnmanagedAutoScan.CFeedback* p);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void StringLengthError(std._String_base* p);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int __CxxQueryExceptionSize();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int __CxxDetectRethrow(void* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void StringRangeError(std._String_base* p);

    [DllImport("libc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint strlen(sbyte* str);

    [DllImport("AutoScanLib")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern CUnmanagedAutoScan* ConstructScanner(CUnmanagedAutoScan* p, CUnmanagedAutoScan.CFeedback* feedback);

    [DllImport("AutoScanLib")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void DestroyScanner(CUnmanagedAutoScan* p);

    /// <summary>
    /// The native result is a one-byte bool, so it is marshalled as U1 rather than a four-byte
    /// value.
    /// </summary>
    [DllImport("AutoScanLib")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern bool Scan(CUnmanagedAutoScan* p, sbyte* image, sbyte** trainingFiles, int count, sbyte** err);

    [DllImport("AutoScanLib")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* AllocateRaw(uint size);

    [DllImport("AutoScanLib")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ReleaseScanner(CUnmanagedAutoScan* p);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void DestroyException(exception* p0);

    [DllImport("AutoScanLib")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void FreeRaw(void* p);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern exception* ConstructException(exception* p0, exception* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern exception* ConstructException(exception* p0);

    [DllImport("AutoScanLib")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern bool ScanPixelLevel(CUnmanagedAutoScan* p, tagPixelLevel tag, sbyte** err, std.item_list* items, int* ix, int* iy, int lMaxROISize, int lMaxROICount);

    [DllImport("AutoScanLib", EntryPoint = "ScanPixelLevelUnlimited")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern bool ScanPixelLevel(CUnmanagedAutoScan* p, tagPixelLevel tag, sbyte** err, std.item_list* items);

    [DllImport("AutoScanLib")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern bool ScanSubImage(CUnmanagedAutoScan* p, tagSubImage tag, sbyte** err, std.item_list* items, int* ic, int* ix, int* iy, int nCount, int lMaxROISize, int lMaxROICount);

    [DllImport("AutoScanLib")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern bool ScanByName(CUnmanagedAutoScan* p, sbyte* name, sbyte** err, std.item_list* items);

    [DllImport("AutoScanLib")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern bool ScanObject(CUnmanagedAutoScan* p, tagObject tag, sbyte** err, std.item_list* items, int* ix, int* iy, int lMaxROISize, int lMaxROICount);

    [DllImport("AutoScanLib")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern bool ScanByPath(CUnmanagedAutoScan* p, sbyte* path, sbyte** err, std.item_list* items);

    ///<summary>
    ///C++ inline function: copies the character at _Right into _Left
    /// <param name="_Left">Argument _Left</param>
    /// <param name="_Right">Argument _Right</param>
    /// </summary>
    public static void AssignChar(sbyte * _Left, sbyte * _Right)
    {
        *_Left = *_Right;
    }

    ///<summary>
    ///C++ inline function: char* _Copy_impl(const char* _First1, const char* _First2, size_t _Count)
    /// <param name="_First1">Argument _First1</param>
    /// <param name="_First2">Argument _First2</param>
    /// <param name="_Count">Argument _Count</param>
    /// </summary>
    public static sbyte* MoveChars(sbyte * _First1, sbyte * _First2, uint _Count)
    {
        // memmove is used so that overlapping source and destination ranges still copy correctly.
        return (sbyte*)memmove(_First1, _First2, _Count);
    }

    ///<summary>
    ///C++ inline function: copy constructor of a stateless allocator
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static std.allocator* ConstructAllocator(std.allocator * p, std.allocator * __unnamed000)
    {
        return p;
    }

    ///<summary>
    ///C++ inline function: void Feedback::FeedResult(int nItemsFound)
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="nItemsFound">Argument nItemsFound</param>
    /// </summary>
    public static void FeedResult(Feedback * p, int nItemsFound)
    {
        // The ManagedAutoScan sits behind the handle four bytes into the feedback object.
        System.Runtime.InteropServices.GCHandle m_hGCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*((int*)((byte*)p + 4)));
        VelveVel.AutoScanDoneHandler t = ((VelveVel.ManagedAutoScan)m_hGCHandle.Target).m_pAutoScanDone;
        if (t != null) t(nItemsFound);
    }

    ///<summary>
    ///C++ inline function: the native-callable form of Feedback::FeedResult, slot 0 of Feedback's vtable
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void FeedResultCall(Feedback * p, int nItemsFound);

    // The delegate stays referenced here so that the native pointer to it stays valid.
    private static readonly FeedResultCall feedResultCall = FeedResult;

    // Feedback's vtable lives in memory from new, so that its address fits a four-byte slot.
    private static readonly void** feedbackTable = FeedbackTable();

    private static void** FeedbackTable()
    {
        void** t = (void**)@new((uint)sizeof(void*));
        *t = (void*)Marshal.GetFunctionPointerForDelegate(feedResultCall);
        return t;
    }

    ///<summary>
    ///C++ inline function: basic_string<char,std::char_traits<char>,std::allocator<char> >::basic_string(const basic_string& _Right)
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="_Right">Argument _Right</param>
    /// </summary>
    public static std.basic_string* ConstructString(std.basic_string* p, std.basic_string* _Right)
    {
        *((int*)((byte*)p + 24)) = 15;
        *((int*)((byte*)p + 20)) = 0;
        *((sbyte*)((byte*)p + 4)) = 0;
        // Starts from the empty inline state (capacity 15, size 0, zero first char) so the
        // assignment sees a valid empty string; uint.MaxValue as the count means copy all of _Right
        // from position 0.
        AssignString(p, _Right, 0, uint.MaxValue);
        return p;
    }

    ///<summary>
    ///C++ inline function: allocates an empty handle and stores it at p
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static gcroot* CreateRoot(gcroot * p)
    {
        System.Runtime.InteropServices.GCHandle m_hGCHandle;
        // The handle starts with no target so that it can be created before the managed object
        // exists; SetRoot fills it in later.
        m_hGCHandle = System.Runtime.InteropServices.GCHandle.Alloc(null);
        // The handle is stored as a 32-bit value, so this layout only holds where pointers are
        // four bytes wide; ToInt32 throws on a handle that does not fit.
        *((int*)p) = ((IntPtr)m_hGCHandle).ToInt32();
        return p;
    }

    ///<summary>
    ///C++ inline function: frees the handle stored at p
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static void FreeRoot(gcroot * p)
    {

        // Rebuilds the handle from the 32-bit value written by CreateRoot; the slot must hold a
        // live handle, since freeing a zero or already freed value throws.
        System.Runtime.InteropServices.GCHandle m_hGCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*((int*)p));

        // Free releases the root so the managed object can be collected; the slot is then zeroed
        // so the stale value is not reused.
        m_hGCHandle.Free();
        *((int*)p) = 0;
    }

    ///<summary>
    ///C++ inline function: makes m the target of the handle stored at p
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="m">Argument m</param>
    /// </summary>
    public static gcroot* SetRoot(gcroot * p, VelveVel.ManagedAutoScan m)
    {
        // The slot must already hold a handle from CreateRoot; setting a target replaces any
        // previous one without allocating a new handle.
        System.Runtime.InteropServices.GCHandle m_hGCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*((int*)p));

        // While this target is set the managed object stays reachable from the native side until
        // the handle is freed.
        m_hGCHandle.Target = m;
        return p;
    }

    ///<summary>
    ///C++ inline function: const value_type* _Myptr() const
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static sbyte* StringPointer(std.basic_string * p)
    {
        sbyte* t;
        // Capacity at offset 24 decides where the characters live: 16 or more means the four bytes
        // at offset 4 hold a pointer to a heap buffer, below 16 the characters sit inline in the
        // 16 bytes starting at offset 4.
        if (16u <= (uint)(*((int*)((byte*)p + 24))))
        {
            t = (sbyte*)(*((int*)((byte*)p + 4)));
        }
        else
        {
            t = (sbyte*)((byte*)p + 4);
        }
        return t;
    }

    ///<summary>
    ///C++ inline function: constructs the string's value holder from an allocator
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static std._String_val* ConstructAllocator(std._String_val * p, std.char_allocator * _Al)
    {
        return p;
    }

    ///<summary>
    ///C++ inline function: copy constructor of allocator<char>
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static std.char_allocator* ConstructAllocator(std.char_allocator * p, std.char_allocator * __unnamed000)
    {
        return p;
    }

    ///<summary>
    ///C++ inline function: basic_string<char,char_traits<char>,allocator<char> >::size_type basic_string<char,char_traits<char>,allocator<char> >::size()
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static uint Size(std.basic_string * p)
    {
        return (uint)(*((int*)((byte*)p + 20)));
    }

    ///<summary>
    ///C++ inline function: const value_type* _Myptr() const
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static sbyte* ConstStringPointer(std.basic_string * p)
    {
        sbyte* t;
        if (16u <= (uint)(*((int*)((byte*)p + 24))))
        {
            t = (sbyte*)(*((int*)((byte*)p + 4)));
        }
        else
        {
            t = (sbyte*)((byte*)p + 4);
        }
        return t;
    }

    ///<summary>
    ///C++ inline function: releases the character buffer _Ptr
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static void Deallocate(std.char_allocator * p, sbyte * _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }

    ///<summary>
    ///C++ inline function: copy constructor of the point allocator
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static std.point_allocator* ConstructAllocator(std.point_allocator * p, std.point_allocator * __unnamed000)
    {
        return p;
    }

    ///<summary>
    ///C++ inline function: largest size the string allows
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static uint MaxSize(std.basic_string * p)
    {
        // One less than the allocator limit, leaving room for the terminating zero.
        return 4294967294u;
    }

    ///<summary>
    ///C++ inline function: char* basic_string<char,std::char_traits<char>,std::allocator<char> >::_Allocate(size_type _Count)
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="_Count">Argument _Count</param>
    /// </summary>
    public static sbyte* Allocate(std.char_allocator * p, uint _Count)
    {
        return (sbyte*)@new(_Count);
    }

    ///<summary>
    ///C++ inline function: largest count allocator<char> can hand out
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static uint MaxSize(std.char_allocator * p)
    {
        return uint.MaxValue;
    }

    ///<summary>
    ///C++ inline function: allocates _Count characters
    /// <param name="_Count">Argument _Count</param>
    /// </summary>
    public static sbyte* Allocate(uint _Count, sbyte * __unnamed001)
    {
        return (sbyte*)@new(_Count);
    }

    ///<summary>
    ///C++ inline function: length of the zero-terminated string at _First
    /// <param name="_First">Argument _First</param>
    /// </summary>
    public static uint CharLength(sbyte * _First)
    {
        return strlen(_First);
    }

    ///<summary>
    ///C++ inline function: void* operator new(size_t __unnamed000, void* _Where)
    /// <param name="_Where">Argument _Where</param>
    /// </summary>
    public static void* @new(uint __unnamed000, void* _Where)
    {
        // Placement new hands back _Where unchanged; it allocates nothing.
        return _Where;
    }

    ///<summary>
    ///C++ inline function: void operator delete(void* __unnamed000, void* __unnamed001)
    /// <param name="__unnamed000">Argument __unnamed000</param>
    /// <param name="__unnamed001">Argument __unnamed001</param>
    /// </summary>
    public static void delete(void* __unnamed000, void* __unnamed001)
    {
    }

    ///<summary>
    ///C++ inline function: const char* logic_error::what() const noexcept
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static sbyte* What(std.logic_error * p)
    {
        // The message string sits 12 bytes into the error object; the returned pointer is only
        // valid while that object lives.
        return StringPointer((std.basic_string*)((byte*)p + 12));
    }

    ///<summary>
    ///C++ inline function: ItemPOINT::ItemPOINT(int _x, int _y)
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="_x">Argument _x</param>
    /// <param name="_y">Argument _y</param>
    /// </summary>
    public static ItemPOINT* ConstructPoint(ItemPOINT * p, int _x, int _y)
    {
        *((int*)p) = _x;
        *((int*)((byte*)p + 4)) = _y;
        return p;
    }

    ///<summary>
    ///C++ inline function: destroys the scanner and frees it when bit 0 of t is set
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static void* DeleteObject(CUnmanagedAutoScan * p, uint t)
    {
        // The object is always destroyed first; bit 0 of t then says whether its memory is also
        // freed, so placement-built objects pass 0.
        DestroyScanner(p);
        // Freeing after destruction keeps the order: members are torn down while the memory is
        // still valid.
        if ((t & 1u) != 0) delete(p);
        return p;
    }

    ///<summary>
    ///C++ inline function: destroys the feedback object and frees it when bit 0 of t is set
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static void* DeleteObject(Feedback * p, uint t)
    {
        // Same pattern as the scanner: destroy always, free only when bit 0 of t is set.
        DestroyFeedback(p);
        if ((t & 1u) != 0) delete(p);
        return p;
    }

    ///<summary>
    ///C++ inline function: Feedback::Feedback(ManagedAutoScan m)
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="m">Argument m</param>
    /// </summary>
    public static Feedback* ConstructFeedback(Feedback * p, VelveVel.ManagedAutoScan m)
    {
        // The base part first; Feedback's own vtable then replaces the base one, whose FeedResult
        // is pure virtual.
        ConstructFeedback((CUnmanagedAutoScan.CFeedback*)p);
        *((int*)p) = (int)feedbackTable;
        CreateRoot((gcroot*)((byte*)p + 4));
        SetRoot((gcroot*)((byte*)p + 4), m);
        return p;
    }

    ///<summary>
    ///C++ inline function: frees the handle held by the feedback object
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static void DestroyFeedback(Feedback * p)
    {
        // The handle lives four bytes into the feedback object, after the first field, rather than
        // at its start.
        Feedback* t = (Feedback*)((byte*)p + 4);

        System.Runtime.InteropServices.GCHandle m_hGCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*((int*)t));

        // Each feedback object frees its handle exactly once here; the slot is zeroed afterwards.
        m_hGCHandle.Free();
        *((int*)t) = 0;
    }

    ///<summary>
    ///C++ inline function: AutoScanItem::~AutoScanItem()
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static void DestroyItem(AutoScanItem * p)
    {
        // The point list sits 40 bytes into an item, right after the fixed fields that CopyItem
        // copies one by one.
        AutoScanItem* t = (AutoScanItem*)((byte*)p + 40);
        // Clearing the list frees every point node but leaves the head node, which is deleted
        // next.
        Clear((std.point_list*)t);
        // The head node pointer sits four bytes into the list and is zeroed so a second teardown
        // deletes nothing.
        delete((void*)(*((int*)((byte*)t + 4))));
        *((int*)((byte*)t + 4)) = 0;
    }

    ///<summary>
    ///C++ inline function: basic_string<char,std::char_traits<char>,std::allocator<char> >::~basic_string()
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static void DestroyString(std.basic_string * p)
    {
        // Only a capacity of 16 or more owns a heap buffer, so only then is there anything to
        // delete; an inline string must never be passed to delete.
        if (16u <= (uint)(*((int*)((byte*)p + 24))))
        {
            delete((void*)(*((int*)((byte*)p + 4))));
        }
        *((int*)((byte*)p + 24)) = 15;
        *((int*)((byte*)p + 20)) = 0;
        *((sbyte*)((byte*)p + 4)) = 0;
    }

    ///<summary>
    ///C++ inline function: list<ItemPOINT,allocator<ItemPOINT>>::list()
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static std.point_list* ConstructList(std.point_list * p)
    {
        *((int*)((byte*)p + 4)) = (int)BuyHeadNode(p);
        *((int*)((byte*)p + 8)) = 0;
        return p;
    }

    ///<summary>
    ///C++ inline function: clears the point list and frees its head node
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static void ReleaseList(std.point_list * p)
    {
        // Elements go first because clearing walks the ring from the head node, which must still
        // exist.
        Clear(p);
        delete((void*)(*((int*)((byte*)p + 4))));
        *((int*)((byte*)p + 4)) = 0;
    }

    ///<summary>
    ///C++ inline function: _Nodeptr list<ItemPOINT,allocator<ItemPOINT>>::_Buynode()
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static std.point_list_storage._Node* BuyHeadNode(std.point_list * p)
    {
        // The head node links to itself, so that an empty list's begin() is its end().
        std.point_list_storage._Node* t = BuyNodes((std.point_node_allocator*)p, 1);
        ConstructLink(NextNode(t), &t);
        ConstructLink(PrevNode(t), &t);
        return t;
    }

    ///<summary>
    ///C++ inline function: void list<ItemPOINT,allocator<ItemPOINT>>::clear()
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static void Clear(std.point_list * p)
    {
        std.point_list_storage._Node* head = (std.point_list_storage._Node*)(*((int*)((byte*)p + 4)));
        std.point_list_storage._Node* node = (std.point_list_storage._Node*)(*((int*)NextNode(head)));
        ConstructLink(NextNode(head), &head);
        ConstructLink(PrevNode(head), &head);
        *((int*)((byte*)p + 8)) = 0;
        while (node != head)
        {
            std.point_list_storage._Node* next = (std.point_list_storage._Node*)(*((int*)NextNode(node)));
            DeleteNode((std.point_node_allocator*)p, node, 1);
            node = next;
        }
    }

    ///<summary>
    ///C++ inline function: list<ItemPOINT,allocator<ItemPOINT>>::list(const list& _Right)
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="_Right">Argument _Right</param>
    /// </summary>
    public static std.point_list* ConstructList(std.point_list * p, std.point_list * _Right)
    {
        std.point_list.iterator where;
        std.point_list.const_iterator first;
        std.point_list.const_iterator last;
        ConstructList(p);
        End(p, &where);
        End(_Right, &last);
        ConstructIterator(&first, (std.point_list_storage._Node*)(*((int*)NextNode(IteratorNode(&last)))));
        InsertRange(p, where, first, last);
        return p;
    }

    ///<summary>
    ///C++ inline function: list<ItemPOINT,allocator<ItemPOINT>>::end()
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="t">Argument t</param>
    /// </summary>
    public static std.point_list.iterator* End(std.point_list * p, std.point_list.iterator * t)
    {
        *((int*)t) = *((int*)((byte*)p + 4));
        return t;
    }

    ///<summary>
    ///C++ inline function: list<ItemPOINT,allocator<ItemPOINT>>::size_type list<ItemPOINT,allocator<ItemPOINT>>::size() const
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static uint Size(std.point_list * p)
    {
        return (uint)(*((int*)((byte*)p + 8)));
    }

    ///<summary>
    ///C++ inline function: list<AutoScanItem,allocator<AutoScanItem>>::list()
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static std.item_list* ConstructList(std.item_list * p)
    {
        *((int*)((byte*)p + 4)) = (int)BuyHeadNode(p);
        *((int*)((byte*)p + 8)) = 0;
        return p;
    }

    ///<summary>
    ///C++ inline function: list<AutoScanItem,allocator<AutoScanItem>>::~list()
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static void DestroyList(std.item_list * p)
    {
        // Items are cleared before the head node is deleted, since the clear starts from the head.
        Clear(p);
        delete((void*)(*((int*)((byte*)p + 4))));
        *((int*)((byte*)p + 4)) = 0;
    }

    ///<summary>
    ///C++ inline function: list<AutoScanItem,allocator<AutoScanItem>>::end()
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="t">Argument t</param>
    /// </summary>
    public static std.item_list.iterator* End(std.item_list * p, std.item_list.iterator * t)
    {
        *((int*)t) = *((int*)((byte*)p + 4));
        return t;
    }

    ///<summary>
    ///C++ inline function: list<AutoScanItem,allocator<AutoScanItem>>::size_type list<AutoScanItem,allocator<AutoScanItem>>::size() const
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static uint Size(std.item_list * p)
    {
        return (uint)(*((int*)((byte*)p + 8)));
    }

    ///<summary>
    ///C++ inline function: item list iterator constructor
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static std.item_list.iterator* ConstructIterator(std.item_list.iterator * p)
    {
        *((int*)p) = 0;
        return p;
    }

    ///<summary>
    ///C++ inline function: AutoScanItem& iterator::operator*() const
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static AutoScanItem* IteratorValue(std.item_list.iterator * p)
    {
        // An iterator is a node pointer; the value sits 8 bytes in, after the next and previous
        // links; this is only valid on element nodes, never on end().
        return (AutoScanItem*)(*((int*)p) + 8);
    }

    ///<summary>
    ///C++ inline function: bool const_iterator::operator!=(const const_iterator& _Right) const
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="_Right">Argument _Right</param>
    /// </summary>
    public static bool NotEqual(std.item_list.const_iterator * p, std.item_list.const_iterator * _Right)
    {
        // Iterators compare equal only when they hold the same node, so iterators from different
        // lists never match.
        return *((int*)p) != *((int*)_Right);
    }

    ///<summary>
    ///C++ inline function: point list iterator constructor
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static std.point_list.iterator* ConstructIterator(std.point_list.iterator * p)
    {
        *((int*)p) = 0;
        return p;
    }

    ///<summary>
    ///C++ inline function: ItemPOINT& iterator::operator*() const
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static ItemPOINT* IteratorValue(std.point_list.iterator * p)
    {
        // Same node layout as items: next link at 0, previous link at 4, value at 8.
        return (ItemPOINT*)(*((int*)p) + 8);
    }

    ///<summary>
    ///C++ inline function: bool const_iterator::operator!=(const const_iterator& _Right) const
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="_Right">Argument _Right</param>
    /// </summary>
    public static bool NotEqual(std.point_list.const_iterator * p, std.point_list.const_iterator * _Right)
    {
        return *((int*)p) != *((int*)_Right);
    }

    ///<summary>
    ///C++ inline function: address of the point node's next link
    /// <param name="_Pnode">Argument _Pnode</param>
    /// </summary>
    public static std.point_list_storage._Node** NextNode(std.point_list_storage._Node * _Pnode)
    {
        return (std.point_list_storage._Node**)_Pnode;
    }

    ///<summary>
    ///C++ inline function: list<ItemPOINT,allocator<ItemPOINT>>::~list()
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static void DestroyList(std.point_list * p)
    {
        // Same order as ReleaseList: clear the points, then free the head, then zero the pointer.
        Clear(p);
        delete((void*)(*((int*)((byte*)p + 4))));
        *((int*)((byte*)p + 4)) = 0;
    }

    ///<summary>
    ///C++ inline function: constructs the point list base from an allocator
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static std.point_list_base* ConstructAllocator(std.point_list_base * p, std.point_allocator * _Al)
    {
        return p;
    }

    ///<summary>
    ///C++ inline function: default constructor of the point allocator
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static std.point_allocator* ConstructAllocator(std.point_allocator * p)
    {
        return p;
    }

    ///<summary>
    ///C++ inline function: address of the item node's next link
    /// <param name="_Pnode">Argument _Pnode</param>
    /// </summary>
    public static std.item_list_storage._Node** NextNode(std.item_list_storage._Node * _Pnode)
    {
        return (std.item_list_storage._Node**)_Pnode;
    }

    ///<summary>
    ///C++ inline function: address of the item node's previous link
    /// <param name="_Pnode">Argument _Pnode</param>
    /// </summary>
    public static std.item_list_storage._Node** PrevNode(std.item_list_storage._Node * _Pnode)
    {
        return (std.item_list_storage._Node**)((byte*)_Pnode + 4);
    }

    ///<summary>
    ///C++ inline function: list<AutoScanItem,allocator<AutoScanItem>>::end() const
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static std.item_list.const_iterator* End(std.item_list * p, std.item_list.const_iterator * t)
    {
        *((int*)t) = *((int*)((byte*)p + 4));
        return t;
    }

    ///<summary>
    ///C++ inline function: clears the item list and frees its head node
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static void ReleaseList(std.item_list * p)
    {
        // Same order as the destructor: clear items, free the head, zero the pointer.
        Clear(p);
        delete((void*)(*((int*)((byte*)p + 4))));
        *((int*)((byte*)p + 4)) = 0;
    }

    ///<summary>
    ///C++ inline function: _Nodeptr list<AutoScanItem,allocator<AutoScanItem>>::_Buynode()
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static std.item_list_storage._Node* BuyHeadNode(std.item_list * p)
    {
        // As for the point list: the head node links to itself.
        std.item_list_storage._Node* t = BuyNodes((std.item_node_allocator*)p, 1);
        ConstructLink(NextNode(t), &t);
        ConstructLink(PrevNode(t), &t);
        return t;
    }

    ///<summary>
    ///C++ inline function: void list<AutoScanItem,allocator<AutoScanItem>>::clear()
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static void Clear(std.item_list * p)
    {
        std.item_list_storage._Node* head = (std.item_list_storage._Node*)(*((int*)((byte*)p + 4)));
        std.item_list_storage._Node* node = (std.item_list_storage._Node*)(*((int*)NextNode(head)));
        ConstructLink(NextNode(head), &head);
        ConstructLink(PrevNode(head), &head);
        *((int*)((byte*)p + 8)) = 0;
        while (node != head)
        {
            std.item_list_storage._Node* next = (std.item_list_storage._Node*)(*((int*)NextNode(node)));
            // Each item's outline goes with it.
            FreeNode((std.item_node_allocator*)p, node);
            DeleteNode((std.item_node_allocator*)p, node, 1);
            node = next;
        }
    }

    ///<summary>
    ///C++ inline function: constructs the item list base from an allocator
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static std.item_list_base* ConstructAllocator(std.item_list_base * p, std.item_allocator * _Al)
    {
        return p;
    }

    ///<summary>
    ///C++ inline function: default constructor of the item allocator
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static std.item_allocator* ConstructAllocator(std.item_allocator * p)
    {
        return p;
    }

    ///<summary>
    ///C++ inline function: copy constructor of the item allocator
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static std.item_allocator* ConstructAllocator(std.item_allocator * p, std.item_allocator * __unnamed000)
    {
        return p;
    }

    ///<summary>
    ///C++ inline function: releases the item node _Ptr
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="_Ptr">Argument _Ptr</param>
    /// <param name="__unnamed001">Argument __unnamed001</param>
    /// </summary>
    public static void DeleteNode(std.item_node_allocator * p, std.item_list_storage._Node * _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }

    ///<summary>
    ///C++ inline function: destroys the item held by the node _Ptr
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="_Ptr">Argument _Ptr</param>
    /// </summary>
    public static void FreeNode(std.item_node_allocator * p, std.item_list_storage._Node * _Ptr)
    {
        DestroyNodeItem(_Ptr);
    }

    ///<summary>
    ///C++ inline function: item list iterator constructor from a node
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="_Pnode">Argument _Pnode</param>
    /// </summary>
    public static std.item_list.iterator* ConstructIterator(std.item_list.iterator * p, std.item_list_storage._Node *_Pnode)
    {
        *((int*)p) = (int)_Pnode;
        return p;
    }

    ///<summary>
    ///C++ inline function: AutoScanItem* iterator::operator->() const
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static AutoScanItem* IteratorPointer(std.item_list.iterator * p)
    {
        return (AutoScanItem*)(*((int*)p) + 8);
    }

    ///<summary>
    ///C++ inline function: item list const_iterator constructor
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static std.item_list.const_iterator* ConstructIterator(std.item_list.const_iterator * p)
    {
        *((int*)p) = 0;
        return p;
    }

    ///<summary>
    ///C++ inline function: bool const_iterator::operator==(const const_iterator& _Right) const
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="_Right">Argument _Right</param>
    /// </summary>
    public static bool Equal(std.item_list.const_iterator * p, std.item_list.const_iterator * _Right)
    {
        return *((int*)p) == *((int*)_Right);
    }

    ///<summary>
    ///C++ inline function: point list iterator constructor from a node
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="_Pnode">Argument _Pnode</param>
    /// </summary>
    public static std.point_list.iterator* ConstructIterator(std.point_list.iterator * p, std.point_list_storage._Node * _Pnode)
    {
        *((int*)p) = (int)_Pnode;
        return p;
    }

    ///<summary>
    ///C++ inline function: ItemPOINT* iterator::operator->() const
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static ItemPOINT* IteratorPointer(std.point_list.iterator * p)
    {
        return (ItemPOINT*)(*((int*)p) + 8);
    }

    ///<summary>
    ///C++ inline function: point list const_iterator constructor
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static std.point_list.const_iterator* ConstructIterator(std.point_list.const_iterator * p)
    {
        *((int*)p) = 0;
        return p;
    }

    ///<summary>
    ///C++ inline function: bool const_iterator::operator==(const const_iterator& _Right) const
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="_Right">Argument _Right</param>
    /// </summary>
    public static bool Equal(std.point_list.const_iterator * p, std.point_list.const_iterator * _Right)
    {
        return *((int*)p) == *((int*)_Right);
    }

    ///<summary>
    ///C++ inline function: address of the point node's previous link
    /// <param name="_Pnode">Argument _Pnode</param>
    /// </summary>
    public static std.point_list_storage._Node** PrevNode(std.point_list_storage._Node * _Pnode)
    {
        return (std.point_list_storage._Node**)((byte*)_Pnode + 4);
    }

    ///<summary>
    ///C++ inline function: constructs the point list value holder from an allocator
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static std.point_list_value* ConstructAllocator(std.point_list_value * p, std.point_allocator * _Al)
    {
        return p;
    }

    ///<summary>
    ///C++ inline function: releases the point node _Ptr
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="_Ptr">Argument _Ptr</param>
    /// <param name="__unnamed001">Argument __unnamed001</param>
    /// </summary>
    public static void DeleteNode(std.point_node_allocator * p, std.point_list_storage._Node * _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }

    ///<summary>
    ///C++ inline function: allocates _Count point nodes
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="_Count">Argument _Count</param>
    /// </summary>
    public static std.point_list_storage._Node* BuyNodes(std.point_node_allocator * p, uint _Count)
    {
        // A point node is 16 bytes: two four-byte links and an eight-byte point. For _Count of 3
        // that is 48 bytes; a very large _Count wraps the product.
        return (std.point_list_storage._Node*)@new(_Count * 16);
    }

    ///<summary>
    ///C++ inline function: stores the link _Val at _Ptr when _Ptr is set
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="_Ptr">Argument _Ptr</param>
    /// <param name="_Val">Argument _Val</param>
    /// </summary>
    public static void ConstructLink(std.point_link_allocator * p, std.point_list_storage._Node **_Ptr, std.point_list_storage._Node **_Val)
    {
        // A null target is skipped, so building a link into no storage does nothing.
        if (_Ptr != null) *((int*)_Ptr) = *((int*)_Val);
    }

    ///<summary>
    ///C++ inline function: destroys a point node link; nothing to do
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="_Ptr">Argument _Ptr</param>
    /// </summary>
    public static void DestroyLink(std.point_link_allocator * p, std.point_list_storage._Node **_Ptr)
    {
    }

    ///<summary>
    ///C++ inline function: constructs the item list value holder from an allocator
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static std.item_list_value* ConstructAllocator(std.item_list_value * p, std.item_allocator * _Al)
    {
        return p;
    }

    ///<summary>
    ///C++ inline function: allocates _Count item nodes
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="_Count">Argument _Count</param>
    /// </summary>
    public static std.item_list_storage._Node* BuyNodes(std.item_node_allocator * p, uint _Count)
    {
        // An item node is 64 bytes: two four-byte links plus a 56-byte item. For _Count of 2 that
        // is 128 bytes; the product wraps for very large counts.
        return (std.item_list_storage._Node*)@new(_Count * 64);
    }

    ///<summary>
    ///C++ inline function: stores the link _Val at _Ptr when _Ptr is set
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="_Ptr">Argument _Ptr</param>
    /// <param name="_Val">Argument _Val</param>
    /// </summary>
    public static void ConstructLink(std.item_link_allocator * p, std.item_list_storage._Node **_Ptr, std.item_list_storage._Node **_Val)
    {
        // A null target is skipped, as for point node links.
        if (_Ptr != null) *((int*)_Ptr) = *((int*)_Val);
    }

    ///<summary>
    ///C++ inline function: destroys an item node link; nothing to do
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="_Ptr">Argument _Ptr</param>
    /// </summary>
    public static void DestroyLink(std.item_link_allocator * p, std.item_list_storage._Node **_Ptr)
    {
    }

    ///<summary>
    ///C++ inline function: item list const_iterator constructor from a node
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="_Pnode">Argument _Pnode</param>
    /// </summary>
    public static std.item_list.const_iterator* ConstructIterator(std.item_list.const_iterator * p, std.item_list_storage._Node * _Pnode)
    {
        *((int*)p) = (int)_Pnode;
        return p;
    }

    ///<summary>
    ///C++ inline function: const AutoScanItem& const_iterator::operator*() const
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static AutoScanItem* IteratorValue(std.item_list.const_iterator * p)
    {
        return (AutoScanItem*)(*((int*)p) + 8);
    }

    ///<summary>
    ///C++ inline function: const _Nodeptr& const_iterator::_Mynode() const
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static std.item_list_storage._Node* IteratorNode(std.item_list.const_iterator * p)
    {
        return (std.item_list_storage._Node*)(*((int*)p));
    }

    ///<summary>
    ///C++ inline function: point list const_iterator constructor from a node
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="_Pnode">Argument _Pnode</param>
    /// </summary>
    public static std.point_list.const_iterator* ConstructIterator(std.point_list.const_iterator * p, std.point_list_storage._Node * _Pnode)
    {
        *((int*)p) = (int)_Pnode;
        return p;
    }

    ///<summary>
    ///C++ inline function: const ItemPOINT& const_iterator::operator*() const
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static ItemPOINT* IteratorValue(std.point_list.const_iterator * p)
    {
        return (ItemPOINT*)(*((int*)p) + 8);
    }

    ///<summary>
    ///C++ inline function: const _Nodeptr& const_iterator::_Mynode() const
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static std.point_list_storage._Node* IteratorNode(std.point_list.const_iterator * p)
    {
        return (std.point_list_storage._Node*)(*((int*)p));
    }

    ///<summary>
    ///C++ inline function: basic_string<char,std::char_traits<char>,std::allocator<char> >::basic_string(const value_type* _Ptr)
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="_Ptr">Argument _Ptr</param>
    /// </summary>
    public static std.basic_string* ConstructString(std.basic_string * p, sbyte * _Ptr)
    {
        *((int*)((byte*)p + 24)) = 15;
        *((int*)((byte*)p + 20)) = 0;
        *((sbyte*)((byte*)p + 4)) = 0;
        // The length is taken with strlen, so _Ptr must be non-null and zero-terminated; the
        // terminator itself is not counted.
        uint t = strlen(_Ptr);
        AssignString(p, _Ptr, t);
        return p;
    }

    ///<summary>
    ///C++ inline function: address of the ItemPOINT held by the node _Pnode
    /// <param name="_Pnode">Argument _Pnode</param>
    /// </summary>
    public static ItemPOINT* NodeValue(std.point_list_storage._Node * _Pnode)
    {
        return (ItemPOINT*)((byte*)_Pnode + 8);
    }

    ///<summary>
    ///C++ inline function: largest size the point list allows
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static uint MaxSize(std.point_list * p)
    {
        // 536870911 is 4294967295 divided by the eight-byte size of a point, rounded down.
        return 536870911u;
    }

    ///<summary>
    ///C++ inline function: constructs the point list storage from an allocator
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static std.point_list_storage* ConstructAllocator(std.point_list_storage * p, std.point_allocator * _Al)
    {
        return p;
    }

    ///<summary>
    ///C++ inline function: destroys the point held by the node _Ptr; nothing to do
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="_Ptr">Argument _Ptr</param>
    /// </summary>
    public static void FreeNode(std.point_node_allocator * p, std.point_list_storage._Node * _Ptr)
    {
    }

    ///<summary>
    ///C++ inline function: address of the AutoScanItem held by the node _Pnode
    /// <param name="_Pnode">Argument _Pnode</param>
    /// </summary>
    public static AutoScanItem* NodeValue(std.item_list_storage._Node * _Pnode)
    {
        return (AutoScanItem*)((byte*)_Pnode + 8);
    }

    ///<summary>
    ///C++ inline function: largest size the item list allows
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static uint MaxSize(std.item_list * p)
    {
        // 76695844 is 4294967295 divided by the 56-byte size of an item, rounded down.
        return 76695844u;
    }

    ///<summary>
    ///C++ inline function: constructs the item list storage from an allocator
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static std.item_list_storage* ConstructAllocator(std.item_list_storage * p, std.item_allocator * _Al)
    {
        return p;
    }

    ///<summary>
    ///C++ inline function: item node constructor from its links and a copy of _Myvalarg
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="_Nextarg">Argument _Nextarg</param>
    /// <param name="_Prevarg">Argument _Prevarg</param>
    /// <param name="_Myvalarg">Argument _Myvalarg</param>
    /// </summary>
    public static std.item_list_storage._Node* ConstructNode(std.item_list_storage._Node * p, std.item_list_storage._Node * _Nextarg, std.item_list_storage._Node * _Prevarg, AutoScanItem * _Myvalarg)
    {
        *((int*)p) = (int)_Nextarg;
        *((int*)((byte*)p + 4)) = (int)_Prevarg;
        // The node's links are set before the item is copied into the bytes at offset 8.
        CopyItem((AutoScanItem*)((byte*)p + 8), _Myvalarg);
        return p;
    }

    ///<summary>
    ///C++ inline function: AutoScanItem::AutoScanItem(const AutoScanItem& t)
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="t">Argument t</param>
    /// </summary>
    public static AutoScanItem* CopyItem(AutoScanItem * p, AutoScanItem * t)
    {
        *((int*)p) = *((int*)t);
        *((byte*)p + 4) = *((byte*)t + 4);
        *((int*)((byte*)p + 8)) = *((int*)((byte*)t + 8));
        *((int*)((byte*)p + 12)) = *((int*)((byte*)t + 12));
        *((int*)((byte*)p + 16)) = *((int*)((byte*)t + 16));
        *((int*)((byte*)p + 20)) = *((int*)((byte*)t + 20));
        *((int*)((byte*)p + 24)) = *((int*)((byte*)t + 24));
        *((int*)((byte*)p + 28)) = *((int*)((byte*)t + 28));
        *((double*)((byte*)p + 32)) = *((double*)((byte*)t + 32));
        // Every field above is a plain value copy; only the point list at offset 40 needs a real
        // copy so the two items do not share nodes.
        ConstructList((std.point_list*)((byte*)p + 40), (std.point_list*)((byte*)t + 40));
        return p;
    }

    ///<summary>
    ///C++ inline function: basic_string<char,std::char_traits<char>,std::allocator<char> >& basic_string<char,std::char_traits<char>,std::allocator<char> >::assign(const value_type* _Ptr)
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="_Ptr">Argument _Ptr</param>
    /// </summary>
    public static std.basic_string* AssignString(std.basic_string * p, sbyte * _Ptr)
    {
        // Same rule as construction: _Ptr must be zero-terminated and its length excludes the
        // terminator.
        uint t = strlen(_Ptr);
        return AssignString(p, _Ptr, t);
    }

    ///<summary>
    ///C++ inline function: basic_string<char,std::char_traits<char>,std::allocator<char> >& basic_string<char,std::char_traits<char>,std::allocator<char> >::assign(const basic_string& _Right, size_type _Roff, size_type _Count)
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="_Right">Argument _Right</param>
    /// <param name="_Roff">Argument _Roff</param>
    /// <param name="_Count">Argument _Count</param>
    /// </summary>
    public static std.basic_string* AssignString(std.basic_string * p, std.basic_string * _Right, uint _Roff, uint _Count)
    {
        if (Size(_Right) < _Roff) StringRangeError((std._String_base*)p);
        uint t = Size(_Right) - _Roff;
        if (_Count < t) t = _Count;
        // A part of the string itself is already in its buffer and only moves to the front.
        if (p != _Right) Grow(p, t);
        MoveChars(StringPointer(p), ConstStringPointer(_Right) + _Roff, t);
        *((int*)((byte*)p + 20)) = (int)t;
        *(StringPointer(p) + t) = 0;
        return p;
    }

    ///<summary>
    ///C++ inline function: basic_string<char,std::char_traits<char>,std::allocator<char> >& basic_string<char,std::char_traits<char>,std::allocator<char> >::assign(const value_type* _Ptr, size_type _Count)
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="_Ptr">Argument _Ptr</param>
    /// <param name="_Count">Argument _Count</param>
    /// </summary>
    public static std.basic_string* AssignString(std.basic_string * p, sbyte * _Ptr, uint _Count)
    {
        // Chars from this string's own buffer are assigned as a part of it, so that growing
        // cannot free them before they are copied.
        if (StringInside(p, _Ptr)) return AssignString(p, p, (uint)(_Ptr - StringPointer(p)), _Count);
        Grow(p, _Count);
        MoveChars(StringPointer(p), _Ptr, _Count);
        *((int*)((byte*)p + 20)) = (int)_Count;
        *(StringPointer(p) + _Count) = 0;
        return p;
    }

    ///<summary>
    ///C++ inline function: bool basic_string<char,std::char_traits<char>,std::allocator<char> >::_Grow(size_type _Newsize, bool _Trim)
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="_Newsize">Argument _Newsize</param>
    /// </summary>
    public static void Grow(std.basic_string * p, uint _Newsize)
    {
        if (MaxSize(p) < _Newsize) StringLengthError((std._String_base*)p);
        uint capacity = (uint)(*((int*)((byte*)p + 24)));
        if (capacity < _Newsize)
        {
            // The new capacity is _Newsize with its low four bits set, and the buffer holds one
            // more char for the terminating zero. The old chars are not kept: every caller
            // overwrites them.
            sbyte* chars = Allocate((std.char_allocator*)p, (_Newsize | 15u) + 1);
            if (16u <= capacity) Deallocate((std.char_allocator*)p, StringPointer(p), capacity + 1);
            *((int*)((byte*)p + 4)) = (int)chars;
            *((int*)((byte*)p + 24)) = (int)(_Newsize | 15u);
        }
    }

    ///<summary>
    ///C++ inline function: default constructor of allocator<char>
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static std.char_allocator* ConstructAllocator(std.char_allocator * p)
    {
        return p;
    }

    ///<summary>
    ///C++ inline function: largest count the point allocator can hand out
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static uint MaxSize(std.point_allocator * p)
    {
        // Matches the point list limit: the largest count of eight-byte points that fits in a
        // 32-bit size.
        return 536870911u;
    }

    ///<summary>
    ///C++ inline function: largest count the item allocator can hand out
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static uint MaxSize(std.item_allocator * p)
    {
        // Matches the item list limit: the largest count of 56-byte items that fits in a 32-bit
        // size.
        return 76695844u;
    }

    ///<summary>
    ///C++ inline function: list<ItemPOINT,allocator<ItemPOINT>>::end() const
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="t">Argument t</param>
    /// </summary>
    public static std.point_list.const_iterator* End(std.point_list * p, std.point_list.const_iterator * t)
    {
        *((int*)t) = *((int*)((byte*)p + 4));
        return t;
    }

    ///<summary>
    ///C++ inline function: tells whether _Ptr points into the string's buffer
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="_Ptr">Argument _Ptr</param>
    /// </summary>
    public static bool StringInside(std.basic_string * p, sbyte * _Ptr)
    {
        sbyte* chars;
        uint capacity;
        sbyte* field;
        sbyte* start;
        // The capacity is read once and reused for both branches below, so the same layout rule
        // picks both the start of the buffer and the base for the end bound.
        capacity = (uint)(*((int*)((byte*)p + 24)));
        if (16 <= capacity)
        {
            field = (sbyte*)((byte*)p + 4);
            start = (sbyte*)(*((int*)field));
        }
        else
        {
            field = (sbyte*)((byte*)p + 4);
            start = field;
        }
        // A pointer below the buffer start is outside at once; otherwise it is inside only if it
        // is below start plus size, so the terminating zero and unused capacity count as outside.
        if (!((uint)_Ptr < (uint)start))
        {
            if (16 <= capacity)
            {
                chars = (sbyte*)(*((int*)field));
            }
            else
            {
                chars = field;
            }
            // With a size of 5 and a buffer at 1000, addresses 1000 to 1004 are inside and 1005 is
            // not.
            return (uint)_Ptr < (uint)(chars + *((int*)((byte*)p + 20)));
        }
        return false;
    }

    ///<summary>
    ///C++ inline function: void list<AutoScanItem,allocator<AutoScanItem>>::insert(iterator _Where,const_iterator _First,const_iterator _Last)
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="_Where">Argument _Where</param>
    /// <param name="_First">Argument _First</param>
    /// <param name="_Last">Argument _Last</param>
    /// </summary>
    public static void InsertRange(std.item_list * p, std.item_list.iterator _Where, std.item_list.const_iterator _First, std.item_list.const_iterator _Last)
    {
        // The tag is only a marker that picks the forward-iterator insert; its value is never
        // read.
        std.forward_iterator_tag t = default(std.forward_iterator_tag);
        InsertRange(p, _Where, _First, _Last, t);
    }

    ///<summary>
    ///C++ inline function: void list<AutoScanItem,allocator<AutoScanItem>>::_Insert(iterator _Where, _Iter _First, _Iter _Last, forward_iterator_tag)
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="_Where">Argument _Where</param>
    /// <param name="_First">Argument _First</param>
    /// <param name="_Last">Argument _Last</param>
    /// </summary>
    public static void InsertRange(std.item_list * p, std.item_list.iterator _Where, std.item_list.const_iterator _First, std.item_list.const_iterator _Last, std.forward_iterator_tag __unnamed003)
    {
        std.item_list_storage._Node* where = (std.item_list_storage._Node*)(*((int*)&_Where));
        for (; NotEqual(&_First, &_Last); ConstructIterator(&_First, (std.item_list_storage._Node*)(*((int*)NextNode(IteratorNode(&_First))))))
        {
            // Each copy goes between _Where and the node before it.
            std.item_list_storage._Node* prev = (std.item_list_storage._Node*)(*((int*)PrevNode(where)));
            std.item_list_storage._Node* node = ConstructNode(BuyNodes((std.item_node_allocator*)p, 1), where, prev, IteratorValue(&_First));
            *((int*)((byte*)p + 8)) += 1;
            ConstructLink(PrevNode(where), &node);
            ConstructLink(NextNode(prev), &node);
        }
    }

    ///<summary>
    ///C++ inline function: destroys the item held by the node _Ptr
    /// <param name="_Ptr">Argument _Ptr</param>
    /// </summary>
    public static void FreeNode(std.item_list_storage._Node * _Ptr)
    {
        DestroyNodeItem(_Ptr);
    }

    ///<summary>
    ///C++ inline function: constructs the point link allocator from an allocator
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static std.point_link_allocator* ConstructAllocator(std.point_link_allocator * p, std.point_allocator * __unnamed000)
    {
        return p;
    }

    ///<summary>
    ///C++ inline function: allocates _Count point nodes
    /// <param name="_Count">Argument _Count</param>
    /// </summary>
    public static std.point_list_storage._Node* BuyNodes(uint _Count, std.point_list_storage._Node *__unnamed001)
    {
        return (std.point_list_storage._Node*)@new(_Count * 16);
    }

    ///<summary>
    ///C++ inline function: stores the link _Val at _Ptr when _Ptr is set
    /// <param name="_Ptr">Argument _Ptr</param>
    /// <param name="_Val">Argument _Val</param>
    /// </summary>
    public static void ConstructLink(std.point_list_storage._Node **_Ptr, std.point_list_storage._Node **_Val)
    {
        if (_Ptr != null) *((int*)_Ptr) = *((int*)_Val);
    }

    ///<summary>
    ///C++ inline function: destroys a point node link; nothing to do
    /// <param name="_Ptr">Argument _Ptr</param>
    /// </summary>
    public static void DestroyLink(std.point_list_storage._Node **_Ptr)
    {
    }

    ///<summary>
    ///C++ inline function: constructs the item link allocator from an allocator
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static std.item_link_allocator* ConstructAllocator(std.item_link_allocator * p, std.item_allocator * __unnamed000)
    {
        return p;
    }

    ///<summary>
    ///C++ inline function: allocates _Count item nodes
    /// <param name="_Count">Argument _Count</param>
    /// </summary>
    public static std.item_list_storage._Node* BuyNodes(uint _Count, std.item_list_storage._Node *__unnamed001)
    {
        return (std.item_list_storage._Node*)@new(_Count * 64);
    }

    ///<summary>
    ///C++ inline function: stores the link _Val at _Ptr when _Ptr is set
    /// <param name="_Ptr">Argument _Ptr</param>
    /// <param name="_Val">Argument _Val</param>
    /// </summary>
    public static void ConstructLink(std.item_list_storage._Node **_Ptr, std.item_list_storage._Node **_Val)
    {
        if (_Ptr != null) *((int*)_Ptr) = *((int*)_Val);
    }

    ///<summary>
    ///C++ inline function: destroys an item node link; nothing to do
    /// <param name="_Ptr">Argument _Ptr</param>
    /// </summary>
    public static void DestroyLink(std.item_list_storage._Node **_Ptr)
    {
    }

    ///<summary>
    ///C++ inline function: constructs the point node allocator from an allocator
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static std.point_node_allocator* ConstructAllocator(std.point_node_allocator * p, std.point_allocator * __unnamed000)
    {
        return p;
    }

    ///<summary>
    ///C++ inline function: destroys the point held by the node _Ptr; nothing to do
    /// <param name="_Ptr">Argument _Ptr</param>
    /// </summary>
    public static void FreeNode(std.point_list_storage._Node * _Ptr)
    {
    }

    ///<summary>
    ///C++ inline function: constructs the item node allocator from an allocator
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static std.item_node_allocator* ConstructAllocator(std.item_node_allocator * p, std.item_allocator * __unnamed000)
    {
        return p;
    }

    ///<summary>
    ///C++ inline function: void list<ItemPOINT,allocator<ItemPOINT>>::insert(iterator _Where,const_iterator _First,const_iterator _Last)
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="_Where">Argument _Where</param>
    /// <param name="_First">Argument _First</param>
    /// <param name="_Last">Argument _Last</param>
    /// </summary>
    public static void InsertRange(std.point_list * p, std.point_list.iterator _Where, std.point_list.const_iterator _First, std.point_list.const_iterator _Last)
    {
        // The tag only selects the forward-iterator insert path, as for the item list.
        std.forward_iterator_tag t = default(std.forward_iterator_tag);
        InsertRange(p, _Where, _First, _Last, t);
    }

    ///<summary>
    ///C++ inline function: void list<ItemPOINT,allocator<ItemPOINT>>::_Insert(iterator _Where, _Iter _First, _Iter _Last, forward_iterator_tag)
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// <param name="_Where">Argument _Where</param>
    /// <param name="_First">Argument _First</param>
    /// <param name="_Last">Argument _Last</param>
    /// </summary>
    public static void InsertRange(std.point_list * p, std.point_list.iterator _Where, std.point_list.const_iterator _First, std.point_list.const_iterator _Last, std.forward_iterator_tag __unnamed003)
    {
        std.point_list_storage._Node* where = (std.point_list_storage._Node*)(*((int*)&_Where));
        for (; NotEqual(&_First, &_Last); ConstructIterator(&_First, (std.point_list_storage._Node*)(*((int*)NextNode(IteratorNode(&_First))))))
        {
            // As for items: each copy goes between _Where and the node before it.
            std.point_list_storage._Node* prev = (std.point_list_storage._Node*)(*((int*)PrevNode(where)));
            std.point_list_storage._Node* node = BuyNodes((std.point_node_allocator*)p, 1);
            ConstructLink(NextNode(node), &where);
            ConstructLink(PrevNode(node), &prev);
            *NodeValue(node) = *IteratorValue(&_First);
            *((int*)((byte*)p + 8)) += 1;
            ConstructLink(PrevNode(where), &node);
            ConstructLink(NextNode(prev), &node);
        }
    }

    ///<summary>
    ///C++ inline function: destroys the item node and frees it when bit 0 of t is set
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static void* DeleteObject(std.item_list_storage._Node * p, uint t)
    {
        // Destroys the item inside the node first, then frees the node only when bit 0 of t is
        // set.
        DestroyNodeItem(p);
        if ((t & 1u) != 0) delete(p);
        return p;
    }

    ///<summary>
    ///C++ inline function: destroys the AutoScanItem held by the node p
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static void DestroyNodeItem(std.item_list_storage._Node * p)
    {
        std.item_list_storage._Node* points;
        // The item sits 8 bytes into its node, after the next and previous links, and its point
        // list 40 bytes further.
        std.item_list_storage._Node* item = (std.item_list_storage._Node*)((byte*)p + 8);
        points = (std.item_list_storage._Node*)((byte*)item + 40);
        Clear((std.point_list*)points);
        // The head node of the item's point list is freed last, after its elements are cleared.
        delete((void*)(*((int*)((byte*)points + 4))));
        *((int*)((byte*)points + 4)) = 0;
    }

    ///<summary>
    ///C++ inline function: iterator_category _Iter_cat(_Iter _Iter)
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static std.bidirectional_iterator_tag* IteratorCategory(std.bidirectional_iterator_tag * p, std.item_list.const_iterator * __unnamed000)
    {
        return p;
    }

    ///<summary>
    ///C++ inline function: iterator_category _Iter_cat(_Iter _Iter)
    /// <param name="p">Pointer to the instance on which to operate.</param>
    /// </summary>
    public static std.bidirectional_iterator_tag* IteratorCategory(std.bidirectional_iterator_tag * p, std.point_list.const_iterator * __unnamed000)
    {
        return p;
    }
}
