internal partial class Module1
{
    /// <summary>
    /// Two extern overloads of delete are declared with no managed body; the second also takes a
    /// size, which DeleteConfigData passes as 128.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void delete(void* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void delete(void* p0, uint p1);

    /// <summary>
    /// Reads the guard's first field as a YHLocker pointer and calls dlz on it, the same call each
    /// DeviceManager setter below makes right after its write.
    /// </summary>
    internal static unsafe void DestroyYHLockerGuard(YHLockerGuard* self)
    {
        dlz(*(YHLocker**)self);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IntsEqual(int* _Left, int* _Right)
    {
        return *_Left == *_Right ? true : false;
    }

    internal static int dme()
    {
        return -1;
    }

    /// <summary>
    /// The YHThread fields used in this file are reached by byte offset: an int at 36 and flag
    /// bytes at 40, 41 and 42.
    /// </summary>
    internal static unsafe int dmj(YHThread* self)
    {
        return *(int*)((nint)self + 36);
    }

    /// <summary>
    /// Sets the byte at offset 42 to 1. YHThreadWaitForPause waits for this byte, and the
    /// period-based YHThreadWait returns false once it sees it.
    /// </summary>
    internal static unsafe void YHThreadPause(YHThread* self)
    {
        *(sbyte*)((nint)self + 42) = 1;
    }

    /// <summary>
    /// Clears byte 42 back to 0 and leaves bytes 40 and 41 as they are.
    /// </summary>
    internal static unsafe void YHThreadResume(YHThread* self)
    {
        *(sbyte*)((nint)self + 42) = 0;
    }

    /// <summary>
    /// The chained assignment stores into byte 42 first, then 41, then 40. The helpers then see
    /// this thread as both quit (byte 40) and paused (byte 42).
    /// </summary>
    internal static unsafe void dmn(YHThread* self)
    {
        *(sbyte*)((nint)self + 40) = *(sbyte*)((nint)self + 41) = *(sbyte*)((nint)self + 42) = 1;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool YHThreadWaitForQuit(YHThread* self, uint ms)
    {
        // Elapsed time is an unsigned difference from this one start value, so it stays right
        // across the 32-bit GetTickCount wraparound. For example, start 0xFFFFFFF0 and a later
        // tick of 0x00000010 give 0x20, which is 32 ms.
        uint start = GetTickCount();
        while (true)
        {
            // The quit byte is tested before the timeout. With ms 0 the method still looks once:
            // it returns true if byte 40 is already set and false otherwise.
            if (*(byte*)((nint)self + 40) != 0)
            {
                return true;
            }
            if (GetTickCount() - start >= ms)
            {
                break;
            }
            // Sleeping 1 ms between checks gives up the CPU instead of spinning.
            Sleep(1u);
        }
        return false;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool YHThreadWaitForPause(YHThread* self, uint ms)
    {
        // result stays -1 unless byte 42 is seen, so only that path reaches the extra delay below.
        int result = -1;
        uint start = GetTickCount();
        while (true)
        {
            if (*(byte*)((nint)self + 42) != 0)
            {
                result = 0;
                break;
            }
            if (GetTickCount() - start >= ms)
            {
                break;
            }
            Sleep(1u);
        }
        if (0 == result)
        {
            // After the pause byte is seen, a further 200 ms pass before true is returned. A
            // caller passing ms 1000 can therefore block for about 1200 ms in total.
            Sleep(200u);
            return true;
        }
        return false;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool YHThreadWait(YHThread* self, void* handler, int period)
    {
        // Each pass sleeps 1 ms and then waits up to 20 ms on the handle, and the timeout is
        // checked only after that. With period 50, false comes after roughly three passes, around
        // 63 ms.
        uint start = GetTickCount();
        while (true)
        {
            Sleep(1u);
            uint waitResult = WaitForSingleObject(handler, 20u);
            // WaitForSingleObject returns 0 when the handle is signaled. Any other result, such as
            // a timeout or a failure, just starts another pass.
            if (waitResult == 0)
            {
                return true;
            }
            uint now = GetTickCount();
            // period is cast to uint and compared with a strict greater-than. A negative period
            // such as -1 becomes 4294967295, which no unsigned difference can exceed, so the loop
            // then ends only when the handle is signaled.
            if (now - start > (uint)period)
            {
                return false;
            }
        }
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool YHThreadWait(YHThread* self, int period)
    {
        uint start = GetTickCount();
        while (true)
        {
            Sleep(1u);
            // Byte 40 is tested before byte 42, so a thread marked by dmn, with both bytes set,
            // makes this method return true.
            if (*(byte*)((nint)self + 40) != 0)
            {
                return true;
            }
            // A set pause byte returns false, the same value as a timeout, so the caller cannot
            // tell the two apart from the result.
            if (*(byte*)((nint)self + 42) != 0)
            {
                return false;
            }
            uint now = GetTickCount();
            if (now - start > (uint)period)
            {
                // As in the other overload, a negative period cast to uint never times out, and
                // the loop ends only through one of the two flag bytes.
                return false;
            }
        }
    }

    internal static unsafe sbyte* dms(std.cl* self)
    {
        return dih((std.ex*)self);
    }

    internal static unsafe std.cl* AssignString(std.cl* self, std.cl* _Right)
    {
        // Assigning a string to itself is skipped, so StringAssign never copies from its own buffer.
        if (self != _Right)
        {
            StringAssign(self, _Right);
        }
        return self;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool dmu(std.ed.sentry* self)
    {
        // Reads the byte at offset 4 of the sentry; any nonzero value gives true.
        return 0 != *(byte*)((nint)self + 4);
    }

    internal static unsafe void dmx(std.ex* self, std.ev* _Al)
    {
        dne(izy(self), _Al);
    }

    internal static unsafe std.cl* StringAssign(std.cl* self, std.cl* _Right)
    {
        // Forwards to the four-argument overload with offset 0 and StringNpos as the count.
        return StringAssign(self, _Right, 0u, StringNpos);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool dnd(std.ev* _Left, std.ev* _Right)
    {
        return dnf(_Left, _Right) ? false : true;
    }

    internal static unsafe void dne(std.ev* _Left, std.ev* _Right)
    {
        std.bi _Where = default(std.bi);
        dne(_Left, _Right, _Where);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool dnf(std.ev* _Left, std.ev* _Right)
    {
        return dng((std.eb*)_Left, (std.eb*)_Right);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool dng(std.eb* left, std.eb* right)
    {
        return true;
    }

    internal static unsafe void dne(std.ev* left, std.ev* right, std.bi where)
    {
    }

    internal static unsafe void DestroySNoticeMessage(s_notice_message* self)
    {
        // Destroys only the string member that starts at offset 4 of the message; the first 4
        // bytes are not touched.
        dhm((std.ext_string*)((nint)self + 4));
    }

    internal static unsafe void SetDeviceConfigSendTime(DeviceManager* self, int* DeviceConfigSendTime)
    {
        // Every DeviceManager setter in this file writes its field between dly and dlz on the
        // YHLocker at offset 508. The string fields at 372, 396, 428, 452 and 476 lie 24 bytes
        // apart, which matches the 24-byte string size used by the vectors below.
        dly((YHLocker*)((nint)self + 508));
        *(int*)((nint)self + 368) = *DeviceConfigSendTime;
        dlz((YHLocker*)((nint)self + 508));
    }

    internal static unsafe void SetDeviceConfigSsid(DeviceManager* self, std.ext_string* DeviceConfigSsid)
    {
        dly((YHLocker*)((nint)self + 508));
        // The copy goes through AssignExtString. Passing the manager's own ssid field back in is
        // therefore skipped by the self-check in AssignString.
        AssignExtString((std.ext_string*)((nint)self + 372), DeviceConfigSsid);
        dlz((YHLocker*)((nint)self + 508));
    }

    internal static unsafe void SetDeviceConfigPassword(DeviceManager* self, std.ext_string* DeviceConfigPassword)
    {
        dly((YHLocker*)((nint)self + 508));
        AssignExtString((std.ext_string*)((nint)self + 396), DeviceConfigPassword);
        dlz((YHLocker*)((nint)self + 508));
    }

    internal static unsafe void SetDeviceConfigType(DeviceManager* self, int* DeviceConfigType)
    {
        // The int at 420 sits right after the 24-byte password string at 396, and the retry count
        // at 424 follows it.
        dly((YHLocker*)((nint)self + 508));
        *(int*)((nint)self + 420) = *DeviceConfigType;
        dlz((YHLocker*)((nint)self + 508));
    }

    internal static unsafe void SetTryDeviceConfigCount(DeviceManager* self, int* TryDeviceConfigCount)
    {
        dly((YHLocker*)((nint)self + 508));
        *(int*)((nint)self + 424) = *TryDeviceConfigCount;
        dlz((YHLocker*)((nint)self + 508));
    }

    internal static unsafe std.ext_string* AssignExtString(std.ext_string* self, std.ext_string* right)
    {
        // Both ext_string pointers are reinterpreted as std.cl and handed to AssignString, so an
        // ext_string must begin with a std.cl body at offset 0.
        AssignString((std.cl*)self, (std.cl*)right);
        return self;
    }

    internal static unsafe void* DeleteConfigData(ConfigData* self, uint flags)
    {
        // dns runs on every call. The 128-byte block is released only when bit 0 of flags is set:
        // flags 1 or 3 free it, while 0 or 2 leave it allocated.
        dns(self);
        if ((flags & 1u) != 0u)
        {
            delete((void*)self, 128u);
        }
        // self is returned in both cases. After a freeing call the returned pointer no longer
        // refers to live memory.
        return self;
    }

    internal static unsafe void delete(void* pointer, void* place)
    {
    }

    internal static unsafe void ContainerOrphanAll(std._Container_base0* self)
    {
    }

    internal static unsafe void ContainerSwapProxy(std._Container_base0* self, std._Container_base0* right)
    {
    }

    internal static unsafe void IteratorAdopt(std._Iterator_base0* self, void* container)
    {
    }

    internal static unsafe std._Container_base0* IteratorGetContainer(std._Iterator_base0* self)
    {
        return default(std._Container_base0*);
    }

    internal static unsafe std.ext_string* ConstructExtStringSubstring(std.ext_string* self, std.cl* s, uint pos, uint n)
    {
        ConstructStringSubstring((std.cl*)self, s, pos, n);
        return self;
    }

    internal static unsafe void doe(DeviceManager* self, std.ext_string* LicFile)
    {
        dly((YHLocker*)((nint)self + 508));
        AssignExtString((std.ext_string*)((nint)self + 428), LicFile);
        dlz((YHLocker*)((nint)self + 508));
    }

    internal static unsafe void SetDevFile(DeviceManager* self, std.ext_string* DevFile)
    {
        dly((YHLocker*)((nint)self + 508));
        AssignExtString((std.ext_string*)((nint)self + 452), DevFile);
        dlz((YHLocker*)((nint)self + 508));
    }

    internal static unsafe void SetXml(DeviceManager* self, std.ext_string* Xml)
    {
        dly((YHLocker*)((nint)self + 508));
        AssignExtString((std.ext_string*)((nint)self + 476), Xml);
        dlz((YHLocker*)((nint)self + 508));
    }

    internal static unsafe void SetSendDev(DeviceManager* self, bool* sendDev)
    {
        dly((YHLocker*)((nint)self + 508));
        *(byte*)((nint)self + 500) = *(byte*)sendDev;
        dlz((YHLocker*)((nint)self + 508));
    }

    internal static unsafe WininetFtpClient* ConstructWininetFtpClient(WininetFtpClient* self)
    {
        // Returns self without writing any field, so the two handle slots that
        // DestroyWininetFtpClient reads hold whatever the caller put there.
        return self;
    }

    internal static unsafe void DestroyWininetFtpClient(WininetFtpClient* self)
    {
        // WinINet handles sit at offsets 0 and 4. Each is closed with InternetCloseHandle only
        // when it is non-null, the one at offset 0 first.
        if (*(void**)self != null)
        {
            InternetCloseHandle(*(void**)self);
        }
        if (*(void**)((nint)self + 4) != null)
        {
            InternetCloseHandle(*(void**)((nint)self + 4));
        }
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool StringVectorIteratorsDiffer(std.lt* self, std.lt* _Right)
    {
        return StringVectorIteratorsEqual(self, _Right) ? false : true;
    }

    internal static unsafe std.cl* doq(std.lv* self)
    {
        return dpq(StringVectorMutableIteratorValue(self));
    }

    internal static unsafe std.cl* StringVectorMutableIteratorValue(std.lv* self)
    {
        return StringVectorIteratorValue((std.lt*)self);
    }

    internal static unsafe void StringVectorPushBack(std.lu* self, std.cl* _Val)
    {
        // When the address from dsx(_Val) lies inside this vector's live elements, the position is
        // saved as an index before any growth. StringVectorReserve may move the storage and leave
        // _Val pointing at released memory.
        if (StringVectorContains(self, dsx(_Val)))
        {
            // The byte distance is divided by the 24-byte element size. An element at first + 48
            // gives index 2 and is found again after growth at the new first + 48.
            uint index = (uint)(((nint)dsx(_Val) - (nint)(*StringVectorMyfirst((std.mb*)self))) / 24);
            // Growth is requested only when last has reached end, meaning no spare slot is left,
            // and it asks for one more element.
            if (*StringVectorMylast((std.mb*)self) == *StringVectorMyend((std.mb*)self))
            {
                StringVectorReserve(self, 1u);
            }
            OrphanStringRange(self, *StringVectorMylast((std.mb*)self), *StringVectorMylast((std.mb*)self));
            // The copy is built in the slot at last, and last moves on by 24 only afterwards, so
            // StringVectorSize counts the new element only once it exists.
            dsy(StringVectorAllocator((std.mb*)self), *StringVectorMylast((std.mb*)self), (std.cl*)((nint)(*StringVectorMyfirst((std.mb*)self)) + (nint)(index * 24u)));
            *StringVectorMylast((std.mb*)self) = (std.cl*)((nint)(*StringVectorMylast((std.mb*)self)) + 24);
        }
        else
        {
            if (*StringVectorMylast((std.mb*)self) == *StringVectorMyend((std.mb*)self))
            {
                StringVectorReserve(self, 1u);
            }
            OrphanStringRange(self, *StringVectorMylast((std.mb*)self), *StringVectorMylast((std.mb*)self));
            // A value from outside the vector cannot be moved by growth, so it is copied directly
            // from _Val.
            dsz(StringVectorAllocator((std.mb*)self), *StringVectorMylast((std.mb*)self), _Val);
            *StringVectorMylast((std.mb*)self) = (std.cl*)((nint)(*StringVectorMylast((std.mb*)self)) + 24);
        }
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool StringVectorEmpty(std.lu* self)
    {
        // Empty means first equals last. A vector whose pointers were nulled by StringVectorTidy
        // also counts as empty.
        return *StringVectorMyfirstConst((std.mb*)self) == *StringVectorMylastConst((std.mb*)self) ? true : false;
    }

    internal static unsafe uint StringVectorSize(std.lu* self)
    {
        // Byte distance over 24: for example, 72 bytes between first and last gives 3.
        return (uint)(((nint)(*StringVectorMylastConst((std.mb*)self)) - (nint)(*StringVectorMyfirstConst((std.mb*)self))) / 24);
    }

    internal static unsafe std.lv* StringVectorEnd(std.lu* self, std.lv* result)
    {
        // The end iterator holds last, the slot one past the final element, and is tied to the
        // vector's value block.
        InitStringVectorIterator(result, *StringVectorMylast((std.mb*)self), (std._Container_base0*)StringVectorVal((std.mb*)self));
        return result;
    }

    internal static unsafe std.lv* StringVectorBegin(std.lu* self, std.lv* result)
    {
        InitStringVectorIterator(result, *StringVectorMyfirst((std.mb*)self), (std._Container_base0*)StringVectorVal((std.mb*)self));
        return result;
    }

    internal static unsafe void DestroyStringVector(std.lu* self)
    {
        StringVectorTidy(self);
    }

    internal static unsafe std.ext_string* ExtStringVectorAt(std.cu* self, uint _Pos)
    {
        // There is no range check; position 3 addresses first + 72.
        return (std.ext_string*)((nint)(*ExtStringVectorMyfirst((std.el*)self)) + (nint)(_Pos * 24u));
    }

    internal static unsafe uint ExtStringVectorSize(std.cu* self)
    {
        return (uint)(((nint)(*ExtStringVectorMylastConst((std.el*)self)) - (nint)(*ExtStringVectorMyfirstConst((std.el*)self))) / 24);
    }

    internal static unsafe void DestroyExtStringVector(std.cu* self)
    {
        ExtStringVectorTidy(self);
    }

    internal static unsafe void ExtStringVectorPushBack(std.cu* self, std.ext_string* _Val)
    {
        // This is the same aliasing guard as in StringVectorPushBack: an element of this vector is
        // found again by index after any growth.
        if (ExtStringVectorContains(self, dtb(_Val)))
        {
            uint index = (uint)(((nint)dtb(_Val) - (nint)(*ExtStringVectorMyfirst((std.el*)self))) / 24);
            if (*ExtStringVectorMylast((std.el*)self) == *ExtStringVectorMyend((std.el*)self))
            {
                ExtStringVectorReserve(self, 1u);
            }
            OrphanExtStringRange(self, *ExtStringVectorMylast((std.el*)self), *ExtStringVectorMylast((std.el*)self));
            // In both branches the source goes through dtd before dte builds the copy at last.
            dte(ExtStringVectorAllocator((std.el*)self), *ExtStringVectorMylast((std.el*)self), dtd((std.ext_string*)((nint)(*ExtStringVectorMyfirst((std.el*)self)) + (nint)(index * 24u))));
            *ExtStringVectorMylast((std.el*)self) = (std.ext_string*)((nint)(*ExtStringVectorMylast((std.el*)self)) + 24);
        }
        else
        {
            if (*ExtStringVectorMylast((std.el*)self) == *ExtStringVectorMyend((std.el*)self))
            {
                ExtStringVectorReserve(self, 1u);
            }
            OrphanExtStringRange(self, *ExtStringVectorMylast((std.el*)self), *ExtStringVectorMylast((std.el*)self));
            dte(ExtStringVectorAllocator((std.el*)self), *ExtStringVectorMylast((std.el*)self), dtd(_Val));
            *ExtStringVectorMylast((std.el*)self) = (std.ext_string*)((nint)(*ExtStringVectorMylast((std.el*)self)) + 24);
        }
    }

    internal static unsafe std.cu* dpe(std.cu* self, std.cu* _Right)
    {
        // The allocator is taken from _Right before anything moves. ExtStringVectorMoveFrom then
        // takes over the storage from dtg(_Right).
        dqm((std.el*)self, (std.eo*)dtf(ExtStringVectorAllocator((std.el*)_Right)));
        std.ax tag = default(std.ax);
        ExtStringVectorMoveFrom(self, dtg(_Right), tag);
        return self;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool StringIteratorsDiffer(std.av* self, std.av* _Right)
    {
        return StringIteratorsEqual(self, _Right) ? false : true;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool StringIteratorsEqual(std.av* self, std.av* _Right)
    {
        // The pointers are handed to CheckStringIteratorsCompatible only when the two iterators belong to different
        // containers. Equality is then decided by the raw character pointer.
        if (IteratorGetContainer((std._Iterator_base0*)self) != IteratorGetContainer((std._Iterator_base0*)_Right))
        {
            CheckStringIteratorsCompatible(self, _Right);
        }
        return *(sbyte**)self == *(sbyte**)_Right ? true : false;
    }

    internal static unsafe sbyte* dpj(std.av* self)
    {
        return *(sbyte**)self;
    }

    internal static unsafe sbyte* dpk(std.bh* self)
    {
        return dpj((std.av*)self);
    }

    internal static unsafe int StringCompare(std.cl* self, std.cl* _Right)
    {
        // Compares all of self, from offset 0 over its full size, with the characters of _Right,
        // using dhu(_Right) as their count.
        return StringCompare(self, 0u, (uint)(*(int*)did((std.ex*)self)), dih((std.ex*)_Right), dhu(_Right));
    }

    internal static unsafe uint StringFind(std.cl* self, std.cl* _Right, uint _Off)
    {
        return StringFind(self, dih((std.ex*)_Right), _Off, dhu(_Right));
    }

    internal static unsafe uint StringSize(std.cl* self)
    {
        // The size is read as an int through did and then reinterpreted as uint.
        return (uint)(*(int*)did((std.ex*)self));
    }

    internal static unsafe std.av* StringEnd(std.cl* self, std.av* result)
    {
        // The end position is the start of the characters plus the size: for "abc" it is start +
        // 3, one past the last character.
        InitStringConstIterator(result, (sbyte*)((nint)dih((std.ex*)self) + *(int*)did((std.ex*)self)), (std._Container_base0*)die((std.ex*)self));
        return result;
    }

    internal static unsafe std.bh* StringEnd(std.cl* self, std.bh* result)
    {
        // The mutable form uses jaa, izw and izx where the const form uses dih, did and die.
        InitStringIterator(result, (sbyte*)((nint)jaa((std.ex*)self) + *(int*)izw((std.ex*)self)), (std._Container_base0*)izx((std.ex*)self));
        return result;
    }

    internal static unsafe std.av* StringBegin(std.cl* self, std.av* result)
    {
        InitStringConstIterator(result, dih((std.ex*)self), (std._Container_base0*)die((std.ex*)self));
        return result;
    }

    internal static unsafe std.bh* StringBegin(std.cl* self, std.bh* result)
    {
        InitStringIterator(result, jaa((std.ex*)self), (std._Container_base0*)izx((std.ex*)self));
        return result;
    }

    internal static unsafe std.cl* dip(std.cl* self, sbyte* _Ptr)
    {
        return dip(self, _Ptr, dgf(_Ptr));
    }

    internal static unsafe std.cl* dip(std.cl* self, std.cl* _Right)
    {
        // Forwards with offset 0 and StringNpos as the count, the same pattern StringAssign uses.
        return dip(self, _Right, 0u, StringNpos);
    }

    internal static unsafe std.cl* izu(std.cl* self, std.cl* _Right)
    {
        dig((std.ex*)self, (std.eb*)dtj(izy((std.ex*)_Right)));
        dim(self, false, 0u);
        drd(self, dti(_Right));
        return self;
    }

    internal static unsafe std.cl* ConstructStringSubstring(std.cl* self, std.cl* _Right, uint _Roff, uint _Count)
    {
        // The construction order is izz, then dim(self, false, 0), and only then the copy of
        // _Count characters from _Roff.
        izz((std.ex*)self, (std.eb*)dif((std.ex*)_Right));
        dim(self, false, 0u);
        StringAssign(self, _Right, _Roff, _Count);
        return self;
    }

    internal static unsafe std.cl* dpq(std.cl* _Val)
    {
        return dtk(_Val);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool StringVectorIteratorsEqual(std.lt* self, std.lt* _Right)
    {
        // IteratorGetContainer returns null for every iterator in this file. Both sides therefore
        // always match, drg is not reached, and equality depends only on the stored element
        // pointer.
        if (IteratorGetContainer((std._Iterator_base0*)self) != IteratorGetContainer((std._Iterator_base0*)_Right))
        {
            drg(self, _Right);
        }
        return *(std.cl**)self == *(std.cl**)_Right ? true : false;
    }

    internal static unsafe std.cl* StringVectorIteratorValue(std.lt* self)
    {
        return *(std.cl**)self;
    }

    internal static unsafe std.lv* StringVectorIteratorRetreat(std.lv* self, int _Off)
    {
        // Retreating is advancing by the negated offset, so retreating by 2 calls drj with -2.
        return drj(self, -_Off);
    }

    internal static unsafe std.lv* StringVectorIteratorNext(std.lv* self)
    {
        drh((std.lt*)self);
        return self;
    }

    internal static unsafe std.lv* InitStringVectorIterator(std.lv* self, std.cl* _Parg, std._Container_base0* _Pvector)
    {
        dri((std.lt*)self, _Parg, _Pvector);
        return self;
    }

    internal static unsafe std.cl** StringVectorMyend(std.mb* self)
    {
        // The three vector pointers sit next to each other in the block from StringVectorVal:
        // first at offset 0, last at 4 and end at 8, each 4 bytes wide.
        return (std.cl**)((nint)StringVectorVal(self) + 8);
    }

    internal static unsafe std.cl** StringVectorMylastConst(std.mb* self)
    {
        // The Const readers use the same slots but reach the block through jau instead of
        // StringVectorVal.
        return (std.cl**)((nint)jau(self) + 4);
    }

    internal static unsafe std.cl** StringVectorMylast(std.mb* self)
    {
        return (std.cl**)((nint)StringVectorVal(self) + 4);
    }

    internal static unsafe std.cl** StringVectorMyfirstConst(std.mb* self)
    {
        return (std.cl**)jau(self);
    }

    internal static unsafe std.cl** StringVectorMyfirst(std.mb* self)
    {
        return (std.cl**)StringVectorVal(self);
    }

    internal static unsafe std.mc* StringVectorVal(std.mb* self)
    {
        return dre((std.mi*)self);
    }

    internal static unsafe std.lz* StringVectorAllocatorConst(std.mb* self)
    {
        return drf((std.mi*)self);
    }

    internal static unsafe std.lz* StringVectorAllocator(std.mb* self)
    {
        return jbd((std.mi*)self);
    }

    internal static unsafe std.mb* dqb(std.mb* self, std.md* _Al)
    {
        std._One_then_variadic_args_t tag = default(std._One_then_variadic_args_t);
        dtm((std.mi*)self, tag, dtl(_Al));
        return self;
    }

    internal static unsafe std.mb* jaw(std.mb* self, std.md* _Al)
    {
        std._One_then_variadic_args_t tag = default(std._One_then_variadic_args_t);
        dtn((std.mi*)self, tag, _Al);
        return self;
    }

    internal static unsafe void OrphanStringRange(std.lu* self, std.cl* first, std.cl* last)
    {
    }

    internal static unsafe void StringVectorTidy(std.lu* self)
    {
        // Only allocated storage is handled. After the three pointers are nulled, a second call
        // finds first null and does nothing.
        if (*StringVectorMyfirst((std.mb*)self) != null)
        {
            dro((std.mb*)self);
            drs(self, *StringVectorMyfirst((std.mb*)self), *StringVectorMylast((std.mb*)self));
            // The count passed to drl runs to end, not last, so spare slots are released too: a
            // block from first to first + 96 is freed as 4 elements.
            drl(StringVectorAllocator((std.mb*)self), *StringVectorMyfirst((std.mb*)self), (uint)(((nint)(*StringVectorMyend((std.mb*)self)) - (nint)(*StringVectorMyfirst((std.mb*)self))) / 24));
            *StringVectorMyfirst((std.mb*)self) = null;
            *StringVectorMylast((std.mb*)self) = null;
            *StringVectorMyend((std.mb*)self) = null;
        }
    }

    internal static unsafe void StringVectorReserve(std.lu* self, uint _Count)
    {
        // Nothing happens when dru already reaches _Count.
        if (dru(self) < _Count)
        {
            // The headroom test subtracts the size from drt before comparing, so size + _Count is
            // never formed when it could pass that limit.
            if (drt(self) - StringVectorSize(self) < _Count)
            {
                drp(self);
            }
            // drr receives the smallest size needed, the current size plus _Count, and its result
            // goes to drq.
            drq(self, drr(self, StringVectorSize(self) + _Count));
        }
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool StringVectorContains(std.lu* self, std.cl* _Ptr)
    {
        // This is true only when first <= _Ptr < last. A pointer into spare capacity between last
        // and end counts as outside.
        return !(_Ptr >= *StringVectorMylastConst((std.mb*)self)) && !(*StringVectorMyfirstConst((std.mb*)self) > _Ptr) ? true : false;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool StringVectorBuy(std.lu* self, uint _Capacity)
    {
        *StringVectorMyfirst((std.mb*)self) = *StringVectorMylast((std.mb*)self) = *StringVectorMyend((std.mb*)self) = null;
        // A capacity of 0 returns false and allocates nothing.
        if (_Capacity == 0)
        {
            return false;
        }
        // If drt is below the request, drp is called and the pointers stay null. Otherwise drm
        // allocates, last starts at first, and end lies _Capacity * 24 bytes on: with 4, end is
        // first + 96, size 0 and capacity 4. Both paths return true.
        if (drt(self) < _Capacity)
        {
            drp(self);
        }
        else
        {
            *StringVectorMyfirst((std.mb*)self) = drm(StringVectorAllocator((std.mb*)self), _Capacity);
            *StringVectorMylast((std.mb*)self) = *StringVectorMyfirst((std.mb*)self);
            *StringVectorMyend((std.mb*)self) = (std.cl*)((nint)(*StringVectorMyfirst((std.mb*)self)) + (nint)(_Capacity * 24u));
        }
        return true;
    }

    internal static unsafe std.lt* StringVectorEnd(std.lu* self, std.lt* result)
    {
        dri(result, *StringVectorMylastConst((std.mb*)self), (std._Container_base0*)jau((std.mb*)self));
        return result;
    }

    internal static unsafe std.lt* StringVectorBegin(std.lu* self, std.lt* result)
    {
        dri(result, *StringVectorMyfirstConst((std.mb*)self), (std._Container_base0*)jau((std.mb*)self));
        return result;
    }

    internal static unsafe std.md* dqh(std.md* self)
    {
        return self;
    }

    internal static unsafe std.ext_string** ExtStringVectorMyend(std.el* self)
    {
        // The ext_string vector uses the same layout: first at offset 0, last at 4 and end at 8 of
        // the block from jbf. The Const readers reach the block through drz.
        return (std.ext_string**)((nint)jbf(self) + 8);
    }

    internal static unsafe std.ext_string** ExtStringVectorMylastConst(std.el* self)
    {
        return (std.ext_string**)((nint)drz(self) + 4);
    }

    internal static unsafe std.ext_string** ExtStringVectorMylast(std.el* self)
    {
        return (std.ext_string**)((nint)jbf(self) + 4);
    }

    internal static unsafe std.ext_string** ExtStringVectorMyfirstConst(std.el* self)
    {
        return (std.ext_string**)drz(self);
    }

    internal static unsafe std.ext_string** ExtStringVectorMyfirst(std.el* self)
    {
        return (std.ext_string**)jbf(self);
    }

    internal static unsafe std.em* ExtStringVectorAllocator(std.el* self)
    {
        return drv((std.fa*)self);
    }

    internal static unsafe std.el* dqm(std.el* self, std.eo* _Al)
    {
        std._One_then_variadic_args_t tag = default(std._One_then_variadic_args_t);
        dtp((std.fa*)self, tag, dto(_Al));
        return self;
    }

    internal static unsafe std.el* jbb(std.el* self, std.eo* _Al)
    {
        std._One_then_variadic_args_t tag = default(std._One_then_variadic_args_t);
        dtq((std.fa*)self, tag, _Al);
        return self;
    }

    internal static unsafe void OrphanExtStringRange(std.cu* self, std.ext_string* first, std.ext_string* last)
    {
    }

    internal static unsafe void ExtStringVectorTidy(std.cu* self)
    {
        if (*ExtStringVectorMyfirst((std.el*)self) != null)
        {
            // This follows StringVectorTidy step by step. The elements from first to last are
            // destroyed, the full capacity up to end is released, and the pointers are nulled so a
            // repeat call does nothing.
            dsb((std.el*)self);
            dsd(self, *ExtStringVectorMyfirst((std.el*)self), *ExtStringVectorMylast((std.el*)self));
            drx(ExtStringVectorAllocator((std.el*)self), *ExtStringVectorMyfirst((std.el*)self), (uint)(((nint)(*ExtStringVectorMyend((std.el*)self)) - (nint)(*ExtStringVectorMyfirst((std.el*)self))) / 24));
            *ExtStringVectorMyfirst((std.el*)self) = null;
            *ExtStringVectorMylast((std.el*)self) = null;
            *ExtStringVectorMyend((std.el*)self) = null;
        }
    }

    internal static unsafe void ExtStringVectorReserve(std.cu* self, uint _Count)
    {
        // Same growth rule as StringVectorReserve: grow only when spare capacity is short, and go to dqo when the
        // limit would be exceeded.
        if (dse(self) < _Count)
        {
            if (ExtStringVectorMaxSize(self) - ExtStringVectorSize(self) < _Count)
            {
                dqo(self);
            }
            // dsc receives the current size plus _Count, and its result goes to dqr.
            dqr(self, dsc(self, ExtStringVectorSize(self) + _Count));
        }
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ExtStringVectorContains(std.cu* self, std.ext_string* _Ptr)
    {
        // This uses the same range rule as StringVectorContains, so slots between last and end do
        // not count.
        return !(_Ptr >= *ExtStringVectorMylastConst((std.el*)self)) && !(*ExtStringVectorMyfirstConst((std.el*)self) > _Ptr) ? true : false;
    }

    internal static unsafe uint ExtStringVectorMaxSize(std.cu* self)
    {
        std._Nil _Al = default(std._Nil);
        return drw(jba((std.el*)self), _Al);
    }

    internal static unsafe uint ExtStringVectorCapacity(std.cu* self)
    {
        // Capacity is the distance from first to the slot returned by jax, in 24-byte units.
        return (uint)(((nint)(*jax((std.el*)self)) - (nint)(*ExtStringVectorMyfirstConst((std.el*)self))) / 24);
    }

    internal static unsafe void ExtStringVectorMoveFrom(std.cu* self, std.cu* _Right, std.ax tag)
    {
        // dsa runs before any pointer moves. The three pointers are then taken from _Right and
        // _Right's are nulled, so a later ExtStringVectorTidy on _Right finds first null and frees
        // nothing.
        dsa((std.el*)self, (std.el*)_Right);
        *ExtStringVectorMyfirst((std.el*)self) = *ExtStringVectorMyfirst((std.el*)_Right);
        *ExtStringVectorMylast((std.el*)self) = *ExtStringVectorMylast((std.el*)_Right);
        *ExtStringVectorMyend((std.el*)self) = *ExtStringVectorMyend((std.el*)_Right);
        *ExtStringVectorMyfirst((std.el*)_Right) = *ExtStringVectorMylast((std.el*)_Right) = *ExtStringVectorMyend((std.el*)_Right) = null;
    }

    internal static unsafe std.eo* dle(std.eo* self)
    {
        return self;
    }

    internal static unsafe void CheckStringIteratorsCompatible(std.av* self, std.av* right)
    {
    }

    /// <summary>
    /// Moves the raw char pointer by _Off bytes; a negative _Off moves it backward.
    /// </summary>
    internal static unsafe std.av* StringIteratorAdvance(std.av* self, int _Off)
    {
        *(sbyte**)self += _Off;
        return self;
    }

    internal static unsafe std.av* StringIteratorNext(std.av* self)
    {
        ++*(sbyte**)self;
        return self;
    }

    internal static unsafe std.av* InitStringConstIterator(std.av* self, sbyte* _Parg, std._Container_base0* _Pstring)
    {
        // IteratorAdopt runs before the character pointer is stored at offset 0 of the iterator.
        IteratorAdopt((std._Iterator_base0*)self, _Pstring);
        *(sbyte**)self = _Parg;
        return self;
    }

    internal static unsafe std.bh* InitStringIterator(std.bh* self, sbyte* _Parg, std._Container_base0* _Pstring)
    {
        InitStringConstIterator((std.av*)self, _Parg, _Pstring);
        return self;
    }

    internal static unsafe void dra(std.ex* self, std.ev* _Al)
    {
        dts(izy(self), _Al);
    }

    internal static unsafe std.eb* drb(std.cl* self, std.eb* result)
    {
        dia(result, (std.eb*)dif((std.ex*)self));
        return result;
    }

    internal static unsafe int StringCompare(std.cl* self, uint _Off, uint _N0, sbyte* _Ptr, uint _Count)
    {
        // An offset past the size goes to dil. An offset equal to the size is accepted and leaves
        // zero characters to compare.
        if ((uint)(*(int*)did((std.ex*)self)) < _Off)
        {
            dil(self);
        }
        // The length is clamped to what remains after _Off, written as a subtraction so that _Off
        // + _N0 is never formed. With size 3, _Off 1 and _N0 10, _N0 becomes 2.
        if ((uint)(*(int*)did((std.ex*)self)) - _Off < _N0)
        {
            _N0 = (uint)(*(int*)did((std.ex*)self)) - _Off;
        }
        // Only the shorter of the two lengths is passed to dge, so neither side is read past its
        // count.
        uint count = _N0 < _Count ? _N0 : _Count;
        uint compared = (uint)dge((sbyte*)((nint)dih((std.ex*)self) + (nint)_Off), _Ptr, count);
        // A nonzero dge result decides the outcome. Otherwise the shorter side is less: comparing
        // the 2 characters "bc" with "bcd" and _Count 3 gives 0 from dge, then -1 because 2 < 3.
        return (compared != 0 ? ((int)compared) : (_N0 < _Count ? (-1) : ((_N0 > _Count) ? 1 : 0)));
    }
}
