internal unsafe partial class Module1
{
    /// <summary>
    /// Adds no logic of its own: the result is exactly what WifiIsForceStarted reports for that
    /// 4-byte field.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool BlueToothCheckFlag(BlueTooth* device)
    {
        // Reads the int at offset 164 of the device record and passes it to WifiIsForceStarted, so the record
        // must keep this field at that offset.
        bool result = WifiIsForceStarted(*(int*)((nint)device + 164));
        return result;
    }

    /// <summary>
    /// The mutable iterator has the same layout as the const one, so it is reinterpreted and the
    /// const lookup gives the address of the swifi stored in the current node.
    /// </summary>
    internal static swifi* WifiIteratorValue(std.pd* self)
    {
        swifi* result = WifiConstIteratorValue((std.pa*)self);
        return result;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool WifiIteratorsDiffer(std.pa* self, std.pa* _Right)
    {
        int flag;

        if (!WifiIteratorsEqual(self, _Right))
        {
            flag = 1;
        }
        else
        {
            flag = 0;
        }

        bool result = flag != 0;
        return result;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool PortInfoIteratorsDiffer(std.pe* self, std.pe* _Right)
    {
        int flag;

        if (!PortInfoIteratorsEqual(self, _Right))
        {
            flag = 1;
        }
        else
        {
            flag = 0;
        }

        bool result = flag != 0;
        return result;
    }

    /// <summary>
    /// Shares layout with the const PortInfo iterator, so the element pointer is read through the
    /// const version.
    /// </summary>
    internal static serial.PortInfo* PortInfoMutableIteratorValue(std.pf* self)
    {
        serial.PortInfo* result = PortInfoIteratorValue((std.pe*)self);
        return result;
    }

    /// <summary>
    /// The caller supplies the iterator storage and gets the same pointer back. The position is the
    /// vector's last pointer (offset 4 of its data), one past the final element. The vector data
    /// record is also passed as the owning container.
    /// </summary>
    internal static std.pf* PortInfoVectorEnd(std.pg* self, std.pf* iterator)
    {
        InitPortInfoIterator(iterator, *PortInfoVectorLast((std.pn*)self), (std._Container_base0*)PortInfoVectorData((std.pn*)self));
        std.pf* result = iterator;
        return result;
    }

    /// <summary>
    /// Starts at the first pointer (offset 0). On an empty vector first and last are equal, so this
    /// iterator equals the one from PortInfoVectorEnd and a loop over the range runs zero times.
    /// </summary>
    internal static std.pf* PortInfoVectorBegin(std.pg* self, std.pf* iterator)
    {
        InitPortInfoIterator(iterator, *PortInfoVectorFirst((std.pn*)self), (std._Container_base0*)PortInfoVectorData((std.pn*)self));
        std.pf* result = iterator;
        return result;
    }

    /// <summary>
    /// After TidyPortInfoVector runs, the first, last and end-of-storage pointers are all zero. A
    /// second call therefore sees a zero first pointer and does nothing.
    /// </summary>
    internal static void DestroyPortInfoVector(std.pg* self)
    {
        TidyPortInfoVector(self);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool WifiListEmpty(std.pc* self)
    {
        int flag;

        if (*(int*)WifiListSizeRef((std.pl*)self) == 0)
        {
            flag = 1;
        }
        else
        {
            flag = 0;
        }

        bool result = flag != 0;
        return result;
    }

    /// <summary>
    /// The end iterator sits on the head node itself. A forward walk stops when WifiIteratorsDiffer
    /// reports that it has reached this node.
    /// </summary>
    internal static std.pd* WifiListEnd(std.pc* self, std.pd* iterator)
    {
        InitWifiIterator(iterator, *WifiListHeadRef((std.pl*)self), WifiListData((std.pl*)self));
        std.pd* result = iterator;
        return result;
    }

    /// <summary>
    /// Begin is the node reached through the head node's next link. For begin to equal end on an
    /// empty list, the head's next link has to point back at the head.
    /// </summary>
    internal static std.pd* WifiListBegin(std.pc* self, std.pd* iterator)
    {
        InitWifiIterator(iterator, *WifiNextLink(*WifiListHeadRef((std.pl*)self)), WifiListData((std.pl*)self));
        std.pd* result = iterator;
        return result;
    }

    /// <summary>
    /// Hands dzd the receiving string, the results of dih and dhu on _Right, and the start offset
    /// _Off, and returns dzd's value unchanged.
    /// </summary>
    internal static uint StringFindLastNotOf(std.cl* self, std.cl* _Right, uint _Off)
    {
        uint result = dzd(self, dih((std.ex*)_Right), _Off, dhu(_Right));
        return result;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool StringIsEmpty(std.cl* self)
    {
        int flag;

        if (*(int*)did((std.ex*)self) == 0)
        {
            flag = 1;
        }
        else
        {
            flag = 0;
        }

        bool result = flag != 0;
        return result;
    }

    /// <summary>
    /// The int at offset 56 serves as a high mark. The int at offset 60 holds state bits. Bit 4 is
    /// set by GetStringBufferState when mode bit 1 is clear, and it makes InitStringBuffer skip
    /// setting the iya range. When the current iyd position is null, when bit 4 is set, or when
    /// neither ixq nor the high mark lies past iyd, the result is dme(). Otherwise the readable
    /// range is extended and the value at iyd is returned.
    /// </summary>
    internal static int StringBufferUnderflow(std.jm* self)
    {
        std.ef* buffer = (std.ef*)self;
        sbyte** highMark = (sbyte**)((nint)self + 56);
        int result;

        if (iyd(buffer) == null)
        {
            // A null iyd position means no range was ever set up, so the dme() result is returned
            // without touching the high mark.
            result = dme();
        }
        else if ((nuint)(nint)iyd(buffer) < (nuint)(nint)iyc(buffer))
        {
            // Data is still available before iyc, so the value at the current position is returned
            // without changing any pointers.
            result = dwl(iyd(buffer));
        }
        else if ((*(int*)((nint)self + 60) & 4) != 0 || ixq(buffer) == null || ((nuint)(nint)ixq(buffer) <= (nuint)(nint)iyd(buffer) && !((nuint)(nint)(*highMark) > (nuint)(nint)iyd(buffer))))
        {
            // Bit 4 or a missing ixq pointer means there is nothing further to expose. The same
            // holds when ixq and the high mark both sit at or before iyd.
            result = dme();
        }
        else
        {
            // The high mark only moves forward. It is raised to ixq when ixq has gone past it, so
            // positions written since the last call become readable. Example: iyd = p+10, ixq =
            // p+15, mark = p+12 gives a mark of p+15.
            if (!((nuint)(nint)(*highMark) >= (nuint)(nint)ixq(buffer)))
            {
                *highMark = ixq(buffer);
            }

            // Resets the range to start at iye, keep iyd as the position and end at the high mark.
            // In the example above, five more positions from p+10 to p+15 become readable before
            // the read at iyd.
            iya(buffer, iye(buffer), iyd(buffer), *highMark);
            result = dwl(iyd(buffer));
        }

        return result;
    }

    /// <summary>
    /// Only the head node is released here, through FreeWifiListHead. Element nodes still linked
    /// into the list are not walked on this path.
    /// </summary>
    internal static void DestroyWifiList(std.ph* self)
    {
        FreeWifiListHead((std.pl*)self);
    }

    /// <summary>
    /// Follows the current node's next link at offset 0 and returns the same iterator so calls can
    /// be chained.
    /// </summary>
    internal static std.pd* WifiIteratorNext(std.pd* self)
    {
        WifiConstIteratorNext((std.pa*)self);
        std.pd* result = self;
        return result;
    }

    /// <summary>
    /// Same layout as the const iterator: the node pointer goes first, then the list data is
    /// adopted as the owner.
    /// </summary>
    internal static std.pd* InitWifiIterator(std.pd* self, std.pi* _Pnode, std.pj* _Plist)
    {
        InitWifiConstIterator((std.pa*)self, _Pnode, _Plist);
        return self;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool WifiIteratorsEqual(std.pa* self, std.pa* _Right)
    {
        int flag;

        if (*(int*)self == *(int*)_Right)
        {
            flag = 1;
        }
        else
        {
            flag = 0;
        }

        bool result = flag != 0;
        return result;
    }

    /// <summary>
    /// The stored value starts 8 bytes into the node, after the next link at offset 0 and the
    /// previous link at offset 4.
    /// </summary>
    internal static swifi* WifiConstIteratorValue(std.pa* self)
    {
        swifi* result = WifiNodeValue(*(std.pi**)self);
        return result;
    }

    /// <summary>
    /// The element count lives 4 bytes after the start of the list data, right after the head node
    /// pointer. WifiListMySize reaches the same address through WifiListData.
    /// </summary>
    internal static uint* WifiListSizeRef(std.pl* self)
    {
        uint* result = (uint*)((nint)WifiListConstData(self) + 4);
        return result;
    }

    /// <summary>
    /// The head node pointer is the first field of the list data.
    /// </summary>
    internal static std.pi** WifiListHeadRef(std.pl* self)
    {
        std.pi** result = (std.pi**)WifiListData(self);
        return result;
    }

    /// <summary>
    /// The list record, its data and its allocator all begin at the same address. The allocator
    /// occupies no bytes, so every cast here yields the same pointer.
    /// </summary>
    internal static std.pj* WifiListData(std.pl* self)
    {
        std.pj* result = GetListData((std.pq*)self);
        return result;
    }

    internal static std.pk* WifiListAllocator(std.pl* self)
    {
        std.pk* result = GetListAllocator((std.pq*)self);
        return result;
    }

    /// <summary>
    /// Releases the node currently stored as head. The head field is not reset afterwards, so the
    /// list must not be used again after this call.
    /// </summary>
    internal static void FreeWifiListHead(std.pl* self)
    {
        FreeWifiHeadNode(self, *WifiListHeadRef(self));
    }

    internal static std.pi** WifiNextLink(std.pi* _Pnode)
    {
        std.pi** result = WifiNodeNextLink(_Pnode);
        return result;
    }

    /// <summary>
    /// Passes the allocator through to the base constructor. That constructor zeroes the head and
    /// count before installing a fresh head node.
    /// </summary>
    internal static std.ph* ConstructWifiList(std.ph* self, std.pm* _Al)
    {
        ConstructWifiListBase((std.pl*)self, ForwardAllocatorArgument(_Al));
        return self;
    }

    internal static std.ph* ConstructWifiListFromAllocator(std.ph* self, std.pm* _Al)
    {
        ConstructWifiListBaseFromAllocator((std.pl*)self, _Al);
        return self;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool PortInfoIteratorsEqual(std.pe* self, std.pe* _Right)
    {
        if ((nint)IteratorGetContainer((std._Iterator_base0*)self) != (nint)IteratorGetContainer((std._Iterator_base0*)_Right))
        {
            CheckPortInfoIteratorsCompatible(self, _Right);
        }

        int flag;

        if (*(int*)self == *(int*)_Right)
        {
            flag = 1;
        }
        else
        {
            flag = 0;
        }

        bool result = flag != 0;
        return result;
    }

    /// <summary>
    /// The iterator's first field is the raw pointer to the current element, returned as is.
    /// </summary>
    internal static serial.PortInfo* PortInfoIteratorValue(std.pe* self)
    {
        serial.PortInfo* result = *(serial.PortInfo**)self;
        return result;
    }

    /// <summary>
    /// Moves the element pointer forward by one PortInfo (72 bytes) and returns the same iterator.
    /// </summary>
    internal static std.pf* PortInfoIteratorNext(std.pf* self)
    {
        PortInfoConstIteratorNext((std.pe*)self);
        std.pf* result = self;
        return result;
    }

    /// <summary>
    /// Stores the element pointer and then records the vector data as the owning container.
    /// </summary>
    internal static std.pf* InitPortInfoIterator(std.pf* self, serial.PortInfo* _Parg, std._Container_base0* _Pvector)
    {
        InitPortInfoConstIterator((std.pe*)self, _Parg, _Pvector);
        return self;
    }

    /// <summary>
    /// The vector data holds three pointers: first at offset 0, last at offset 4 and end of storage
    /// at offset 8.
    /// </summary>
    internal static serial.PortInfo** PortInfoVectorLast(std.pn* self)
    {
        serial.PortInfo** result = (serial.PortInfo**)((nint)PortInfoVectorData(self) + 4);
        return result;
    }

    internal static serial.PortInfo** PortInfoVectorFirst(std.pn* self)
    {
        serial.PortInfo** result = (serial.PortInfo**)PortInfoVectorData(self);
        return result;
    }

    internal static std.po* PortInfoVectorData(std.pn* self)
    {
        std.po* result = GetPortInfoVectorData((std.pt*)self);
        return result;
    }

    internal static void TidyPortInfoVector(std.pg* self)
    {
        std.pn* vector = (std.pn*)self;

        if (*(int*)PortInfoVectorFirst(vector) != 0)
        {
            OrphanPortInfoIterators(vector);
            DestroyPortInfoRange(self, *PortInfoVectorFirst(vector), *PortInfoVectorLast(vector));
            // The block size in elements is the storage span in bytes divided by the 72-byte
            // element size. Example: first = 0x2000 and end of storage = 0x22D0 gives 720 bytes,
            // or a capacity of 10.
            uint capacity = (uint)((*(int*)PortInfoVectorEndOfStorage(vector) - *(int*)PortInfoVectorFirst(vector)) / 72);
            DeallocatePortInfos(PortInfoVectorAllocator(vector), *PortInfoVectorFirst(vector), capacity);
            *(int*)PortInfoVectorFirst(vector) = 0;
            *(int*)PortInfoVectorLast(vector) = 0;
            *(int*)PortInfoVectorEndOfStorage(vector) = 0;
        }
    }

    /// <summary>
    /// The whole operation is delegated to ebl, with the list passed unchanged.
    /// </summary>
    internal static void ClearWifiList(std.pc* self)
    {
        ebl(self);
    }

    /// <summary>
    /// Positioned on the head node, like WifiListEnd, but built through the unchecked iterator
    /// initializer.
    /// </summary>
    internal static std.pp* WifiListUncheckedEnd(std.pc* self, std.pp* iterator)
    {
        InitWifiUncheckedIterator(iterator, *WifiListHeadRef((std.pl*)self), WifiListData((std.pl*)self));
        std.pp* result = iterator;
        return result;
    }

    /// <summary>
    /// Const overload: reads the head through WifiListConstHeadRef, which resolves to the same
    /// address as the non-const path.
    /// </summary>
    internal static std.pa* WifiListEnd(std.pc* self, std.pa* iterator)
    {
        InitWifiConstIterator(iterator, *WifiListConstHeadRef((std.pl*)self), WifiListConstData((std.pl*)self));
        std.pa* result = iterator;
        return result;
    }

    /// <summary>
    /// Const begin: the node after the head, found through the head's next link.
    /// </summary>
    internal static std.pa* WifiListBegin(std.pc* self, std.pa* iterator)
    {
        InitWifiConstIterator(iterator, *WifiNextLink(*WifiListConstHeadRef((std.pl*)self)), WifiListConstData((std.pl*)self));
        std.pa* result = iterator;
        return result;
    }

    /// <summary>
    /// The allocator carries no state, so the same pointer is handed back.
    /// </summary>
    internal static std.pm* UnwrapAllocator(std.pm* self)
    {
        return self;
    }

    /// <summary>
    /// The default tag selects the pair constructor that takes the allocator first.
    /// ConstructWideStringPair then runs djt with the allocator and dlc on the same address.
    /// </summary>
    internal static std.et* ConstructWideStringWithAllocator(std.et* self, std.eu* _Al)
    {
        std._One_then_variadic_args_t tag = default(std._One_then_variadic_args_t);
        ConstructWideStringPair((std.ft*)self, tag, _Al);
        return self;
    }

    internal static std.da* AssignWideString(std.da* self, char* _Ptr)
    {
        std.da* result = djl(self, _Ptr, dwi(_Ptr));
        return result;
    }

    internal static std.eu* WideAllocatorIdentity(std.eu* self)
    {
        return self;
    }

    /// <summary>
    /// State bit 1 is set by InitStringBuffer once it has allocated storage. Only then is the block
    /// returned through dkb, together with the allocator-like member at offset 64. The byte count
    /// is end minus iye. Example: iye = p and ixz = p+40 release 40 bytes.
    /// </summary>
    internal static void TidyStringBuffer(std.jm* self)
    {
        std.ef* buffer = (std.ef*)self;

        if ((*(int*)((nint)self + 60) & 1) != 0)
        {
            sbyte* end;

            // When ixq is set, ixz marks the far end of the storage. Otherwise iyc, the end of the
            // read range, is used.
            if (ixq(buffer) != null)
            {
                end = ixz(buffer);
            }
            else
            {
                end = iyc(buffer);
            }

            dkb((std.eb*)((nint)self + 64), iye(buffer), (uint)(int)((nint)end - (nint)iye(buffer)));
        }

        // Both ranges are cleared and the high mark at offset 56 is zeroed. Bit 1 is cleared so a
        // repeat call does not release the block twice.
        iya(buffer, null, null, null);
        ixp(buffer, null, null);
        *(int*)((nint)self + 56) = 0;
        *(int*)((nint)self + 60) = *(int*)((nint)self + 60) & -2;
    }

    /// <summary>
    /// Sums the two 64-bit values stored at offsets 0 and 8 of the record.
    /// </summary>
    internal static long AddTimeParts(std.ez* self)
    {
        long result = *(long*)self + *(long*)((nint)self + 8);
        return result;
    }

    internal static std.pj* GetListData(std.pq* self)
    {
        std.pj* result = (std.pj*)self;
        return result;
    }

    internal static std.pk* GetListAllocator(std.pq* self)
    {
        std.pk* result = (std.pk*)self;
        return result;
    }

    internal static std.pp* InitWifiUncheckedIterator(std.pp* self, std.pi* _Pnode, std.pj* _Plist)
    {
        InitWifiIteratorBase((std.oz*)self, _Pnode, _Plist);
        return self;
    }

    internal static std.pa* WifiConstIteratorNext(std.pa* self)
    {
        *(std.pi**)self = *WifiNodeNextLink(*(std.pi**)self);
        std.pa* result = self;
        return result;
    }

    internal static std.pa* InitWifiConstIterator(std.pa* self, std.pi* _Pnode, std.pj* _Plist)
    {
        InitWifiIteratorBase((std.oz*)self, _Pnode, _Plist);
        return self;
    }

    /// <summary>
    /// Node layout: next link (4 bytes), previous link (4 bytes), then the 28-byte swifi, for 36
    /// bytes in all. This matches the per-node size used in AllocateWifiNodeStorage.
    /// </summary>
    internal static swifi* WifiNodeValue(std.pi* _Pnode)
    {
        swifi* result = (swifi*)((nint)_Pnode + 8);
        return result;
    }

    /// <summary>
    /// The next link is the node's first field, so the node pointer itself is the address of that
    /// link.
    /// </summary>
    internal static std.pi** WifiNodeNextLink(std.pi* _Pnode)
    {
        std.pi** result = (std.pi**)_Pnode;
        return result;
    }

    /// <summary>
    /// CopyNodeAllocator copies nothing, so assignment between these allocators leaves the target
    /// as it was.
    /// </summary>
    internal static std.ps* AssignNodeAllocator(std.ps* self, std.ps* _Al)
    {
        CopyNodeAllocator(self, _Al);
        std.ps* result = self;
        return result;
    }

    internal static std.pk* ConstructNodeAllocatorFrom(std.pk* self, std.ps* _Right)
    {
        CopyNodeAllocator((std.ps*)self, _Right);
        return self;
    }

    internal static std.pi** WifiListConstHeadRef(std.pl* self)
    {
        std.pi** result = (std.pi**)WifiListConstData(self);
        return result;
    }

    internal static std.pj* WifiListConstData(std.pl* self)
    {
        std.pj* result = GetListDataConst((std.pq*)self);
        return result;
    }

    /// <summary>
    /// Destroys the next and previous link slots (both no-ops) and then frees exactly one node.
    /// Unlike FreeWifiNode, no DestructWifi call is made, so the head node's value area is never
    /// destroyed.
    /// </summary>
    internal static void FreeWifiHeadNode(std.pl* self, std.pi* _Pnode)
    {
        DestroyNodeLink(WifiListNodeAllocator(self), ForwardNodeLink(WifiNextLink(_Pnode)));
        DestroyNodeLink(WifiListNodeAllocator(self), ForwardNodeLink(WifiPrevLink(_Pnode)));
        DeallocateWifiNodes(WifiListNodeAllocator(self), _Pnode, 1u);
    }

    internal static std.pl* ConstructWifiListBase(std.pl* self, std.pm* _Al)
    {
        std._One_then_variadic_args_t tag = default(std._One_then_variadic_args_t);
        ConstructWifiListPair((std.pq*)self, tag, ForwardAllocatorArgument(_Al));
        *WifiListHeadRef(self) = BuyWifiHeadNode(self);
        return self;
    }

    internal static std.pl* ConstructWifiListBaseFromAllocator(std.pl* self, std.pm* _Al)
    {
        std._One_then_variadic_args_t tag = default(std._One_then_variadic_args_t);
        ConstructWifiListPairFromAllocator((std.pq*)self, tag, _Al);
        *WifiListHeadRef(self) = BuyWifiHeadNode(self);
        return self;
    }

    internal static std.po* GetPortInfoVectorData(std.pt* self)
    {
        std.po* result = (std.po*)self;
        return result;
    }

    internal static void CheckPortInfoIteratorsCompatible(std.pe* self, std.pe* other)
    {
    }

    /// <summary>
    /// Element stride is 72 bytes, the same size DestructPortInfo passes to delete. Example: an
    /// iterator at 0x2000 moves to 0x2048.
    /// </summary>
    internal static std.pe* PortInfoConstIteratorNext(std.pe* self)
    {
        *(int*)self = *(int*)self + 72;
        std.pe* result = self;
        return result;
    }

    /// <summary>
    /// The element pointer is stored before the iterator adopts the vector data as its container.
    /// </summary>
    internal static std.pe* InitPortInfoConstIterator(std.pe* self, serial.PortInfo* _Parg, std._Container_base0* _Pvector)
    {
        *(serial.PortInfo**)self = _Parg;
        IteratorAdopt((std._Iterator_base0*)self, (void*)_Pvector);
        return self;
    }

    internal static void DeallocatePortInfos(std.pu* self, serial.PortInfo* _Ptr, uint _Count)
    {
        DeallocatePortInfoMemory((std.pw*)self, _Ptr, _Count);
    }

    internal static serial.PortInfo** PortInfoVectorEndOfStorage(std.pn* self)
    {
        serial.PortInfo** result = (serial.PortInfo**)((nint)PortInfoVectorData(self) + 8);
        return result;
    }

    internal static std.pu* PortInfoVectorAllocator(std.pn* self)
    {
        std.pu* result = GetPortInfoVectorAllocator((std.pt*)self);
        return result;
    }

    /// <summary>
    /// Detaches every iterator registered with the vector data before the storage goes away.
    /// </summary>
    internal static void OrphanPortInfoIterators(std.pn* self)
    {
        ContainerOrphanAll((std._Container_base0*)PortInfoVectorData(self));
    }

    /// <summary>
    /// The element range runs from _First up to but not including _Last, and each element is
    /// handled with the vector's allocator.
    /// </summary>
    internal static void DestroyPortInfoRange(std.pg* self, serial.PortInfo* _First, serial.PortInfo* _Last)
    {
        DestroyPortInfoElements(_First, _Last, PortInfoVectorAllocator((std.pn*)self));
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool WideStringContainsPointer(std.da* self, char* _Ptr)
    {
        bool result;

        if (_Ptr == null || (nuint)(nint)_Ptr < (nuint)(nint)izv((std.et*)self) || ((nuint)((nint)izv((std.et*)self) + *(int*)jad((std.et*)self) * 2) <= (nuint)(nint)_Ptr))
        {
            result = false;
        }
        else
        {
            result = true;
        }

        return result;
    }

    /// <summary>
    /// Translates mode bits into buffer state bits. Mode bit 1 clear sets 4, mode bit 2 clear sets
    /// 2, mode bit 8 sets 8 and mode bit 4 sets 16. Example: mode 3 gives 0 and mode 11 gives 8.
    /// Bit 1 is never set here, because InitStringBuffer keeps it for owned storage.
    /// </summary>
    internal static int GetStringBufferState(std.jm* self, int _Mode)
    {
        int state = 0;

        if ((_Mode & 1) == 0)
        {
            state = state | 4;
        }

        if ((_Mode & 2) == 0)
        {
            state = state | 2;
        }

        if ((_Mode & 8) != 0)
        {
            state = state | 8;
        }

        if ((_Mode & 4) != 0)
        {
            state = state | 16;
        }

        int result = state;
        return result;
    }

    /// <summary>
    /// The high mark starts at zero and the state is taken from _State. Storage is made only for a
    /// nonzero _Count when bits 2 and 4 are not both set. In that case _Count bytes are copied from
    /// _Ptr into the block from dkj, and the block end becomes the high mark. Bit 1 then records
    /// ownership for TidyStringBuffer.
    /// </summary>
    internal static void InitStringBuffer(std.jm* self, sbyte* _Ptr, uint _Count, int _State)
    {
        std.ef* buffer = (std.ef*)self;
        int* stateField = (int*)((nint)self + 60);
        *(int*)((nint)self + 56) = 0;
        *stateField = _State;

        if (_Count != 0u && (*stateField & 6) != 6)
        {
            sbyte* storage = dkj((std.eb*)((nint)self + 64), _Count);
            sbyte* storageEnd = (sbyte*)((nint)storage + (int)_Count);
            dgg(storage, _Ptr, _Count);
            *(int*)((nint)self + 56) = (int)(nint)storageEnd;

            // Bit 4 clear enables reading: the read range covers the whole copied block, with the
            // position at its start.
            if ((*stateField & 4) == 0)
            {
                iya(buffer, storage, storage, storageEnd);
            }

            // Bit 2 clear enables writing. With bit 8 or 16 set, the write position starts at the
            // block end so new data follows the copy. Otherwise it starts at the block start and
            // overwrites the copy.
            if ((*stateField & 2) == 0)
            {
                sbyte* writePosition;

                if ((*stateField & 24) != 0)
                {
                    writePosition = storageEnd;
                }
                else
                {
                    writePosition = storage;
                }

                ixp(buffer, storage, writePosition, storageEnd);

                // A write-only buffer has no read position yet. The read range is then set to an
                // empty one at the block start, so StringBufferUnderflow can later extend it up to
                // the high mark.
                if (iyd(buffer) == null)
                {
                    iya(buffer, storage, null, storage);
                }
            }

            *stateField = *stateField | 1;
        }
    }

    internal static std.pj* GetListDataConst(std.pq* self)
    {
        std.pj* result = (std.pj*)self;
        return result;
    }

    /// <summary>
    /// The node pointer must sit at offset 0, because equality checks, the Next and Previous steps
    /// and value lookup all read the iterator's first 4 bytes.
    /// </summary>
    internal static std.oz* InitWifiIteratorBase(std.oz* self, std.pi* _Pnode, std.pj* _Plist)
    {
        *(std.pi**)self = _Pnode;
        IteratorAdopt((std._Iterator_base0*)self, (void*)_Plist);
        return self;
    }

    internal static void DeallocateWifiNodes(std.pk* self, std.pi* _Ptr, uint _Count)
    {
        DeallocateWifiNodeMemory((std.ps*)self, _Ptr, _Count);
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static std.ps* CopyNodeAllocator(std.ps* self, std.ps* other)
    {
        return self;
    }

    /// <summary>
    /// Same address as WifiListSizeRef: offset 4 of the list data.
    /// </summary>
    internal static uint* WifiListMySize(std.pl* self)
    {
        uint* result = (uint*)((nint)WifiListData(self) + 4);
        return result;
    }

    internal static std.pk* WifiListNodeAllocator(std.pl* self)
    {
        std.pk* result = GetListAllocatorSecond((std.pq*)self);
        return result;
    }

    internal static std.pi* BuyWifiHeadNode(std.pl* self)
    {
        std.pi* result = ebz(self, 0, 0);
        return result;
    }

    /// <summary>
    /// The previous link sits at offset 4 of the node.
    /// </summary>
    internal static std.pi** WifiPrevLink(std.pi* _Pnode)
    {
        std.pi** result = WifiNodePrevLink(_Pnode);
        return result;
    }

    /// <summary>
    /// The order here matters. Both link slots are destroyed, then the stored swifi, and only then
    /// is the node memory freed. DestructWifi runs with flags 0, so the 28-byte value is not
    /// deleted separately. The single 36-byte node allocation is returned through
    /// DeallocateWifiNodes with a count of 1.
    /// </summary>
    internal static void FreeWifiNode(std.ph* self, std.pi* _Pnode)
    {
        std.pk* allocator = WifiListNodeAllocator((std.pl*)self);
        DestroyNodeLink(allocator, ForwardNodeLink(WifiNextLink(_Pnode)));
        DestroyNodeLink(allocator, ForwardNodeLink(WifiPrevLink(_Pnode)));
        DestroyWifiValue(allocator, ForwardWifiValue(WifiNodeStoredValue(_Pnode)));
        DeallocateWifiNodes(allocator, _Pnode, 1u);
    }

    internal static std.pu* GetPortInfoVectorAllocator(std.pt* self)
    {
        std.pu* result = (std.pu*)self;
        return result;
    }

    internal static void DeallocatePortInfoMemory(std.pw* self, serial.PortInfo* _Ptr, uint _Count)
    {
        ecp(_Ptr, _Count);
    }

    internal static std.pk* GetListAllocatorSecond(std.pq* self)
    {
        std.pk* result = (std.pk*)self;
        return result;
    }

    internal static std.pi** WifiNodePrevLink(std.pi* _Pnode)
    {
        std.pi** result = (std.pi**)((nint)_Pnode + 4);
        return result;
    }

    internal static void DeallocateWifiNodeMemory(std.ps* self, std.pi* _Ptr, uint _Count)
    {
        ecq(_Ptr, _Count);
    }

    internal static swifi* WifiNodeStoredValue(std.pi* _Pnode)
    {
        swifi* result = WifiNodeValue(_Pnode);
        return result;
    }

    internal static std.pi* AllocateWifiNodes(std.pk* self, uint _Count)
    {
        std.pi* result = AllocateWifiNodeMemory((std.ps*)self, _Count);
        return result;
    }

    /// <summary>
    /// Always requests the aligned path. AllocateWifiNodeStorage then uses alignment only for
    /// blocks of at least 4096 bytes.
    /// </summary>
    internal static std.pi* AllocateWifiNodeMemory(std.ps* self, uint _Count)
    {
        std.pi* result = AllocateWifiNodeStorage(_Count, null, true);
        return result;
    }

    internal static std.pm* RebindAllocator(std.pm* self, std.ps* other)
    {
        return self;
    }

    internal static std.pm* ForwardAllocatorArgument(std.pm* _Arg)
    {
        std.pm* result = _Arg;
        return result;
    }

    internal static std.ft* ConstructWideStringPair(std.ft* self, std._One_then_variadic_args_t __unnamed000, std.eu* _Val1)
    {
        djt((std.fj*)self, ForwardWideAllocator(_Val1));
        dlc((std.fi*)self);
        return self;
    }

    internal static std.pi** ForwardNodeLink(std.pi** _Val)
    {
        std.bi tag = default(std.bi);
        std.pi** result = ForwardNodeLinkTagged(_Val, tag);
        return result;
    }

    internal static void DestroyNodeLink(std.pk* self, std.pi** _Ptr)
    {
        DestroyNodeLinkWithAllocator((std.ps*)self, _Ptr);
    }

    internal static std.pq* ConstructWifiListPair(std.pq* self, std._One_then_variadic_args_t __unnamed000, std.pm* _Val1)
    {
        ConstructNodeAllocator((std.pk*)self, ForwardWifiAllocator(_Val1));
        ResetWifiListData((std.pj*)self);
        return self;
    }

    internal static std.pq* ConstructWifiListPairFromAllocator(std.pq* self, std._One_then_variadic_args_t __unnamed000, std.pm* _Val1)
    {
        ConstructNodeAllocator((std.pk*)self, ForwardWifiAllocatorCopy(_Val1));
        ResetWifiListData((std.pj*)self);
        return self;
    }

    internal static void DestroyPortInfoElements(serial.PortInfo* _First, serial.PortInfo* _Last, std.pu* _Al)
    {
        std._Nonscalar_ptr_iterator_tag category = PortInfoIteratorCategory(_First, _Last);
        ecm(_First, _Last, _Al, category);
    }

    internal static swifi* ForwardWifiValue(swifi* _Val)
    {
        std.bi tag = default(std.bi);
        swifi* result = ForwardWifiValueTagged(_Val, tag);
        return result;
    }

    internal static void DestroyWifiValue(std.pk* self, swifi* _Ptr)
    {
        DestroyWifiValueWithAllocator((std.ps*)self, _Ptr);
    }

    internal static void ConstructNodeLink(std.pk* self, std.pi** _Ptr, std.pi** value)
    {
        ConstructNodeLinkWithAllocator((std.ps*)self, _Ptr, ForwardNodeLinkConst(value));
    }

    /// <summary>
    /// A count of zero returns null without allocating. Each node takes 36 bytes, and the limit
    /// 119304647 is the largest count whose size fits in a uint. 119304647 times 36 gives
    /// 4294967292, while one more node would pass 2^32.
    /// </summary>
    internal static std.pi* AllocateWifiNodeStorage(uint _Count, std.pi* __unnamed001, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool _Try_aligned_allocation)
    {
        void* block = null;

        if (_Count != 0u)
        {
            if (119304647u < _Count)
            {
                iwx();
            }

            uint byteCount = _Count * 36u;

            // Large blocks start at 114 nodes (4104 bytes; 113 nodes is 4068). They get 35 extra
            // bytes so the start can be rounded up to a multiple of 32 with room left for a 4-byte
            // back pointer.
            if (_Try_aligned_allocation && 4096u <= byteCount)
            {
                uint paddedCount = byteCount + 35u;

                // Guards against the padded size wrapping past the top of the uint range.
                if (paddedCount <= byteCount)
                {
                    iwx();
                }

                void* rawBlock = @new(paddedCount);

                if (rawBlock == null)
                {
                    _invalid_parameter_noinfo_noreturn();
                }

                // Example: a raw block at 0x1003 plus 35 gives 0x1026, and masking gives 0x1020.
                // The raw address is stored at 0x101C, just before the returned block. The masked
                // start is always at least 4 bytes past the raw address and at most 35 bytes past
                // it, so the 36-byte nodes fit inside the padded size.
                block = (void*)(((nint)rawBlock + 35) & ~(nint)31);
                *(int*)((nint)block - 4) = (int)(nint)rawBlock;
            }
            else
            {
                block = @new(byteCount);

                if (block == null)
                {
                    _invalid_parameter_noinfo_noreturn();
                }
            }
        }

        return (std.pi*)block;
    }

    internal static std.pi* GetWifiIteratorNode(std.oz* self)
    {
        std.pi* result = *(std.pi**)self;
        return result;
    }

    /// <summary>
    /// Steps back through the previous link at offset 4 and returns the same iterator.
    /// </summary>
    internal static std.pd* WifiIteratorPrevious(std.pd* self)
    {
        WifiConstIteratorPrevious((std.pa*)self);
        std.pd* result = self;
        return result;
    }

    /// <summary>
    /// Rebuilds a plain iterator from the const one, keeping its node and the container it adopted.
    /// </summary>
    internal static std.oz* UnwrapWifiIterator(std.pa* self, std.oz* iterator)
    {
        InitWifiIteratorBase(iterator, *(std.pi**)self, (std.pj*)IteratorGetContainer((std._Iterator_base0*)self));
        std.oz* result = iterator;
        return result;
    }

    /// <summary>
    /// Zeroes the head pointer and the count. The head stays null until the constructor stores the
    /// node from BuyWifiHeadNode.
    /// </summary>
    internal static std.pj* ResetWifiListData(std.pj* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        return self;
    }

    internal static std.cl* StringInsertCString(std.cl* self, uint _Off, sbyte* _Ptr)
    {
        std.cl* result = ecz(self, _Off, _Ptr, dgf(_Ptr));
        return result;
    }

    internal static std.pa* WifiConstIteratorPrevious(std.pa* self)
    {
        *(std.pi**)self = *WifiNodePrevLink(*(std.pi**)self);
        std.pa* result = self;
        return result;
    }

    /// <summary>
    /// Reports the node allocator's limit, the same 119304647 that AllocateWifiNodeStorage
    /// enforces.
    /// </summary>
    internal static uint WifiListMaxSize(std.pc* self)
    {
        std._Nil tag = default(std._Nil);
        uint result = WifiAllocatorMaxSize(WifiListAllocator((std.pl*)self), tag);
        return result;
    }

    internal static uint WifiAllocatorMaxSize(std.pk* self, std._Nil tag)
    {
        uint result = NodeAllocatorMaxSize((std.ps*)self);
        return result;
    }

    /// <summary>
    /// An offset past either string's size leads to a dil call. _Count is then clamped to what
    /// _Right has left after _Roff, and a size that could not grow by _Count leads to a djm call.
    /// Example: _Right size 10, _Roff 7, _Count 5 clamps to 3.
    /// </summary>
    internal static std.cl* StringInsertSubstring(std.cl* self, uint _Off, std.cl* _Right, uint _Roff, uint _Count)
    {
        std.ex* target = (std.ex*)self;

        if ((uint)(*(int*)izw(target)) < _Off || dhu(_Right) < _Roff)
        {
            dil(self);
        }

        uint available = dhu(_Right) - _Roff;

        if (available < _Count)
        {
            _Count = available;
        }

        if ((uint)(-1 - *(int*)izw(target)) <= _Count)
        {
            djm(self);
        }

        if (0u < _Count)
        {
            uint newSize = (uint)(*(int*)izw(target)) + _Count;

            // Once djo accepts the new size, the tail after _Off (size minus _Off bytes) is handed
            // to dgi with a destination _Count bytes further on. This opens the gap for the new
            // characters.
            if (djo(self, newSize, false))
            {
                sbyte* insertAt = (sbyte*)((nint)jaa(target) + (int)_Off);
                dgi((sbyte*)((nint)insertAt + (int)_Count), insertAt, (uint)(*(int*)izw(target)) - _Off);

                // When inserting a string into itself, the source may already have moved. If it
                // started after the insertion point, its bytes now sit _Count further on. Example:
                // "abcdef", _Off 1, _Roff 3, _Count 2 reads from 5 and yields "adebcdef".
                if ((nint)self == (nint)_Right)
                {
                    uint sourceOffset;

                    if (_Off < _Roff)
                    {
                        sourceOffset = _Roff + _Count;
                    }
                    else
                    {
                        sourceOffset = _Roff;
                    }

                    dgi(insertAt, (sbyte*)((nint)jaa(target) + (int)sourceOffset), _Count);
                }
                else
                {
                    dgg(insertAt, (sbyte*)((nint)dih((std.ex*)_Right) + (int)_Roff), _Count);
                }

                // The new size is recorded only after the bytes are in place.
                din(self, newSize);
            }
        }

        return self;
    }

    internal static uint NodeAllocatorMaxSize(std.ps* _Al)
    {
        uint result = NodeAllocatorLimit(_Al);
        return result;
    }

    /// <summary>
    /// A fixed limit, independent of the allocator: the most 36-byte nodes whose total byte size
    /// fits in a uint.
    /// </summary>
    internal static uint NodeAllocatorLimit(std.ps* self)
    {
        uint result = 119304647u;
        return result;
    }

    /// <summary>
    /// This and the other Forward helpers return their argument unchanged. The tag parameters only
    /// select an overload.
    /// </summary>
    internal static swifi* ForwardWifiArgument(swifi* _Arg)
    {
        swifi* result = _Arg;
        return result;
    }

    internal static std.eu* ForwardWideAllocator(std.eu* _Arg)
    {
        std.eu* result = _Arg;
        return result;
    }

    internal static std.pi** ForwardNodeLinkTagged(std.pi** _Val, std.bi __unnamed001)
    {
        std.pi** result = _Val;
        return result;
    }

    /// <summary>
    /// The chain ends in DestroyNodeLinkNoOp, whose body is empty, so destroying a link slot leaves
    /// its memory untouched.
    /// </summary>
    internal static void DestroyNodeLinkWithAllocator(std.ps* _Al, std.pi** _Ptr)
    {
        DestroyNodeLinkNoOp(_Al, _Ptr);
    }

    internal static std.pm* ForwardWifiAllocator(std.pm* _Arg)
    {
        std.pm* result = _Arg;
        return result;
    }

    internal static std.pk* ConstructNodeAllocator(std.pk* self, std.pm* _Right)
    {
        ConvertNodeAllocator((std.ps*)self, _Right);
        return self;
    }

    internal static std.pm* ForwardWifiAllocatorCopy(std.pm* _Arg)
    {
        std.pm* result = _Arg;
        return result;
    }

    /// <summary>
    /// Returns a default tag value, used only to choose the ecm overload in
    /// DestroyPortInfoElements.
    /// </summary>
    internal static std._Nonscalar_ptr_iterator_tag PortInfoIteratorCategory(serial.PortInfo* first, serial.PortInfo* last)
    {
        std._Nonscalar_ptr_iterator_tag result = default(std._Nonscalar_ptr_iterator_tag);
        return result;
    }

    internal static swifi* ForwardWifiValueTagged(swifi* _Val, std.bi __unnamed001)
    {
        swifi* result = _Val;
        return result;
    }

    internal static void DestroyWifiValueWithAllocator(std.ps* _Al, swifi* _Ptr)
    {
        DestroyWifiValueInPlace(_Al, _Ptr);
    }

    internal static std.pi** ForwardNodeLinkConst(std.pi** _Arg)
    {
        std.pi** result = _Arg;
        return result;
    }

    internal static void ConstructNodeLinkWithAllocator(std.ps* _Al, std.pi** _Ptr, std.pi** value)
    {
        ConstructNodeLinkInPlace(_Al, _Ptr, ForwardNodeLinkConst(value));
    }

    /// <summary>
    /// Same backward step as WifiConstIteratorPrevious, on the unchecked iterator layout.
    /// </summary>
    internal static std.oz* WifiUncheckedIteratorPrevious(std.oz* self)
    {
        *(std.pi**)self = *WifiNodePrevLink(*(std.pi**)self);
        std.oz* result = self;
        return result;
    }

    internal static std.ps* ConvertNodeAllocator(std.ps* self, std.pm* other)
    {
        return self;
    }

    internal static void ConstructWifiValue(std.pk* self, swifi* _Ptr, swifi* value)
    {
        ConstructWifiValueWithAllocator((std.ps*)self, _Ptr, ForwardWifiArgument(value));
    }

    internal static void DestroyNodeLinkNoOp(std.ps* self, std.pi** _Ptr)
    {
    }

    internal static serial.PortInfo* ForwardPortInfo(serial.PortInfo* _Val)
    {
        std.bi tag = default(std.bi);
        serial.PortInfo* result = ForwardPortInfoTagged(_Val, tag);
        return result;
    }

    internal static void DestroyPortInfo(std.pu* self, serial.PortInfo* _Ptr)
    {
        DestroyPortInfoWithAllocator((std.pw*)self, _Ptr);
    }

    /// <summary>
    /// Flags 0 runs the destructor work in dyb without releasing memory, because the value lives
    /// inside its node.
    /// </summary>
    internal static void DestroyWifiValueInPlace(std.ps* self, swifi* _Ptr)
    {
        DestructWifi(_Ptr, 0u);
    }

    internal static void ConstructNodeLinkInPlace(std.ps* self, std.pi** _Ptr, std.pi** value)
    {
        std.pi** slot = (std.pi**)@new(4u, (void*)_Ptr);

        if (slot != null)
        {
            *slot = *ForwardNodeLinkConst(value);
        }
    }

    /// <summary>
    /// Bit 1 of flags also deletes the 28-byte object itself. Callers that hold the value inside a
    /// node pass 0.
    /// </summary>
    internal static void* DestructWifi(swifi* self, uint flags)
    {
        dyb(self);

        if ((flags & 1u) != 0u)
        {
            delete((void*)self, 28u);
        }

        void* result = (void*)self;
        return result;
    }

    internal static void ConstructWifiValueWithAllocator(std.ps* _Al, swifi* _Ptr, swifi* value)
    {
        eeh(_Al, _Ptr, ForwardWifiArgument(value));
    }

    internal static serial.PortInfo* ForwardPortInfoTagged(serial.PortInfo* _Val, std.bi __unnamed001)
    {
        serial.PortInfo* result = _Val;
        return result;
    }

    internal static void DestroyPortInfoWithAllocator(std.pw* _Al, serial.PortInfo* _Ptr)
    {
        DestroyPortInfoInPlace(_Al, _Ptr);
    }

    internal static void DestroyPortInfoInPlace(std.pw* self, serial.PortInfo* _Ptr)
    {
        DestructPortInfo(_Ptr, 0u);
    }

    /// <summary>
    /// Works like DestructWifi: dxn always runs, and bit 1 of flags additionally deletes the
    /// 72-byte object.
    /// </summary>
    internal static void* DestructPortInfo(serial.PortInfo* self, uint flags)
    {
        dxn(self);

        if ((flags & 1u) != 0u)
        {
            delete((void*)self, 72u);
        }

        void* result = (void*)self;
        return result;
    }

    /// <summary>
    /// Forwards both strings to jcc and returns its pointer unchanged.
    /// </summary>
    internal static sbyte* strstr(sbyte* _String, sbyte* _SubString)
    {
        sbyte* result = jcc(_String, _SubString);
        return result;
    }
}
