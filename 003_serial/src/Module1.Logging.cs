internal partial class Module1 {
    /// <summary>
    /// Does nothing: the sink passed in is neither released nor changed.
    /// </summary>
    internal static unsafe void DestroyLogSink(google.LogSink* sink) {
    }
    internal static unsafe void AddLogSink(google.LogSink* destination) {
        // Forwards to hxg unchanged; RemoveLogSink below is the matching call through hxh.
        hxg(destination);
    }
    internal static unsafe void RemoveLogSink(google.LogSink* destination) {
        hxh(destination);
    }
    internal static unsafe void SetLogFilenameExtension(sbyte* ext) {
        hxi(ext);
    }
    /// <summary>
    /// The severity is passed to hxj as is, with no range check here.
    /// </summary>
    internal static void SetStderrLogging(int min_severity) {
        hxj(min_severity);
    }
    internal static unsafe void SetEmailLogging(int min_severity, sbyte* addresses) {
        hxl(min_severity, addresses);
    }
    internal static void LogToStderr() {
        hxk();
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool SendEmail(sbyte* dest, sbyte* subject, sbyte* body) {
        // The fourth argument, true, is fixed for every caller, so only dest, subject and body
        // vary.
        bool sent = iae(dest, subject, body, true);
        return sent;
    }
    /// <summary>
    /// Runs the vector's destructor, then frees its 12-byte block only when bit 0 of flags is set;
    /// the same pointer is returned in both cases.
    /// </summary>
    internal static unsafe void* DeleteStringVector(std.lu* vector, uint flags) {
        DestroyStringVector(vector);
        if ((flags & 1u) != 0u) {
            delete((void*)vector, 12u);
        }
        return (void*)vector;
    }
    internal static unsafe int PosixStrerror(int err, sbyte* buf, uint len) {
        // A null or zero-length buffer sets errno to 22 and returns -1 before anything is written.
        if (buf == null || len == 0u) {
            *_errno() = 22;
            return -1;
        }
        // The buffer is emptied first, so it holds an empty string on every failure path.
        buf[0] = 0;
        // errno is saved and cleared so that a nonzero value after strerror_r can only come from
        // that call; on success the saved value is put back.
        int savedErrno = *_errno();
        *_errno() = 0;
        sbyte* message = strerror_r(err, buf, len);
        if (*_errno() != 0) {
            buf[0] = 0;
            return -1;
        }
        *_errno() = savedErrno;
        // Forces a terminator in the last byte in case strerror_r filled the whole buffer.
        buf[len - 1u] = 0;
        // If the call returned a pointer to text of its own instead of writing into buf, that text
        // is copied into buf, truncated to len - 1 characters.
        if (message != null && message != buf) {
            buf[0] = 0;
            strncat(buf, message, len - 1u);
        }
        return 0;
    }
    internal static unsafe google.LogMessageFatal* ConstructLogMessageFatal(google.LogMessageFatal* message, sbyte* @file, int line) {
        // Both overloads construct the base message in place at the same address; this one passes
        // 3 as the last argument, the next one passes the check result instead.
        hyq((google.LogMessage*)message, @file, line, 3);
        return message;
    }
    internal static unsafe google.LogMessageFatal* ConstructLogMessageFatal(google.LogMessageFatal* message, sbyte* @file, int line, google.CheckOpString* result) {
        hyq((google.LogMessage*)message, @file, line, result);
        return message;
    }
    internal static unsafe void InitLogging(sbyte* argv0) {
        iex(argv0);
    }
    internal static unsafe void ShutdownLogging() {
        // Calls iey and then hxt before the directory list held in cwb is freed.
        iey();
        hxt();
        std.lu* directories = cwb;
        if (directories != null) {
            // Flag 1 makes DeleteStringVector free the vector's own block as well as its contents.
            DeleteStringVector(directories, 1u);
        }
        // Cleared so that a later ShutdownLogging call finds null and does not delete the vector
        // twice.
        cwb = null;
    }
    internal static unsafe void SinkVectorPopBack(std.aju* vector) {
        std.ajv* storage = (std.ajv*)vector;
        // Destroys the element at last - 1 before last is moved back, so the slot is torn down
        // while it still counts as part of the vector.
        DestroySink(AllocatorOf(storage), *VectorLast(storage) - 1);
        *VectorLast(storage) -= 1;
    }
    internal static unsafe void SinkVectorPushBack(std.aju* vector, google.LogSink** _Val) {
        std.ajv* storage = (std.ajv*)vector;
        // Tests whether the value being pushed lives inside this vector's own storage, because the
        // reserve below may move that storage.
        if (SinkVectorContains(vector, AddressOf(_Val))) {
            // The position is kept as an index rather than a pointer; after a reallocation the
            // element is read again from the new first pointer plus this index.
            long index = AddressOf(_Val) - *VectorFirst(storage);
            // A reserve is needed only when last has reached end, that is, no unused slot remains.
            if (*VectorLast(storage) == *VectorEnd(storage)) {
                SinkVectorReserve(vector, 1u);
            }
            OrphanRange(vector, *VectorLast(storage), *VectorLast(storage));
            // Copies from first + index, which is valid even when SinkVectorReserve has just moved
            // the elements.
            ConstructSinkCopy(AllocatorOf(storage), *VectorLast(storage), *VectorFirst(storage) + index);
            *VectorLast(storage) += 1;
        } else {
            if (*VectorLast(storage) == *VectorEnd(storage)) {
                SinkVectorReserve(vector, 1u);
            }
            OrphanRange(vector, *VectorLast(storage), *VectorLast(storage));
            // Here the value lies outside the vector, so it can be read through _Val directly.
            ConstructSinkMove(AllocatorOf(storage), *VectorLast(storage), _Val);
            *VectorLast(storage) += 1;
        }
    }
    internal static unsafe google.LogSink** SinkVectorAt(std.aju* vector, uint _Pos) {
        // No bounds check: any _Pos, including one at or past the size, yields a pointer computed
        // from the first element.
        google.LogSink** element = *VectorFirst((std.ajv*)vector) + _Pos;
        return element;
    }
    internal static unsafe uint SinkVectorSize(std.aju* vector) {
        // Size is last - first in elements, not bytes; for example, with pointers 12 bytes apart
        // in 4-byte slots the size is 3.
        uint size = (uint)(*VectorLastConst((std.ajv*)vector) - *VectorFirstConst((std.ajv*)vector));
        return size;
    }
    internal static unsafe void DestroySinkVector(std.aju* vector) {
        SinkVectorTidy(vector);
    }
    internal static unsafe sbyte* StringCStr(std.cl* text) {
        sbyte* chars = dms(text);
        return chars;
    }
    internal static unsafe void ClearString(std.cl* text) {
        // Passes 0 to din; the string object stays usable afterwards.
        din(text, 0u);
    }
    internal static unsafe google.LogSink*** VectorEnd(std.ajv* storage) {
        // The vector stores three 4-byte pointers in a row: first at offset 0, last at 4 and end
        // at 8. These accessors return the address of a field so callers can both read and write
        // it.
        google.LogSink*** end = (google.LogSink***)((nint)VectorVal(storage) + 8);
        return end;
    }
    internal static unsafe google.LogSink*** VectorLastConst(std.ajv* storage) {
        google.LogSink*** last = (google.LogSink***)((nint)VectorValConst(storage) + 4);
        return last;
    }
    internal static unsafe google.LogSink*** VectorLast(std.ajv* storage) {
        google.LogSink*** last = (google.LogSink***)((nint)VectorVal(storage) + 4);
        return last;
    }
    internal static unsafe google.LogSink*** VectorFirstConst(std.ajv* storage) {
        google.LogSink*** first = (google.LogSink***)VectorValConst(storage);
        return first;
    }
    internal static unsafe google.LogSink*** VectorFirst(std.ajv* storage) {
        google.LogSink*** first = (google.LogSink***)VectorVal(storage);
        return first;
    }
    internal static unsafe std.ajw* AllocatorOf(std.ajv* storage) {
        std.ajw* allocator = PairAllocator((std.ajz*)storage);
        return allocator;
    }
    internal static unsafe std.ajv* ConstructVectorAlloc(std.ajv* storage, std.ajy* _Al) {
        // The allocator and the three vector pointers share one block; the tag value only picks
        // which constructor runs.
        ConstructCompressedPair((std.ajz*)storage, default(std._One_then_variadic_args_t), _Al);
        return storage;
    }
    internal static unsafe void OrphanRange(std.aju* vector, google.LogSink** first, google.LogSink** last) {
    }
    internal static unsafe void SinkVectorTidy(std.aju* vector) {
        std.ajv* storage = (std.ajv*)vector;
        // An untouched or already-tidied vector has a null first pointer, so calling this twice is
        // harmless.
        if (*VectorFirst(storage) != null) {
            OrphanAll(storage);
            SinkVectorDestroyRange(vector, *VectorFirst(storage), *VectorLast(storage));
            // The whole capacity (end - first) is released, not only the used part (last - first).
            DeallocateSinks(AllocatorOf(storage), *VectorFirst(storage), (uint)(*VectorEnd(storage) - *VectorFirst(storage)));
            *VectorFirst(storage) = null;
            *VectorLast(storage) = null;
            *VectorEnd(storage) = null;
        }
    }
    internal static unsafe void SinkVectorReserve(std.aju* vector, uint _Count) {
        // Nothing happens when enough unused slots already exist; the vector is never shrunk here.
        if (SinkVectorUnusedCapacity(vector) < _Count) {
            // Checks the headroom as max - size rather than size + count, so the sum itself cannot
            // wrap around 32 bits.
            if (SinkVectorMaxSize(vector) - SinkVectorSize(vector) < _Count) {
                icc(vector);
            }
            // icd receives the target capacity chosen by SinkVectorGrowTo, which may be larger
            // than size + _Count.
            icd(vector, SinkVectorGrowTo(vector, SinkVectorSize(vector) + _Count));
        }
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool SinkVectorContains(std.aju* vector, google.LogSink** _Ptr) {
        std.ajv* storage = (std.ajv*)vector;
        // The range is half-open, [first, last): a pointer equal to last, or into the unused tail,
        // does not count as contained.
        return _Ptr < *VectorLastConst(storage) && *VectorFirstConst(storage) <= _Ptr;
    }
    internal static unsafe std.ajy* ConstructAllocator(std.ajy* allocator) {
        return allocator;
    }
    internal static unsafe std.ajw* PairAllocator(std.ajz* pair) {
        std.ajw* allocator = (std.ajw*)pair;
        return allocator;
    }
    internal static unsafe void DeallocateSinks(std.ajw* allocator, google.LogSink** _Ptr, uint _Count) {
        AllocatorDeallocate((std.ajy*)allocator, _Ptr, _Count);
    }
    internal static unsafe std.aka* VectorValConst(std.ajv* storage) {
        std.aka* values = PairValConst((std.ajz*)storage);
        return values;
    }
    internal static unsafe std.aka* VectorVal(std.ajv* storage) {
        std.aka* values = PairVal((std.ajz*)storage);
        return values;
    }
    internal static unsafe void OrphanAll(std.ajv* storage) {
        ContainerOrphanAll((std._Container_base0*)VectorVal(storage));
    }
    internal static unsafe uint SinkVectorGrowTo(std.aju* vector, uint _Count) {
        uint capacity = SinkVectorCapacity(vector);
        uint grown;
        // Growth is by half the current capacity when that fits under the max size, so 4 becomes 6
        // and 10 becomes 15. If it would pass the max, grown is set to 0 and then raised to _Count
        // below.
        if (SinkVectorMaxSize(vector) - capacity / 2u < capacity) {
            grown = 0u;
        } else {
            grown = capacity + capacity / 2u;
        }
        // The result is never below the requested count: with capacity 0, grown is 0 and becomes
        // _Count.
        if (grown < _Count) {
            grown = _Count;
        }
        return grown;
    }
    internal static unsafe void SinkVectorDestroyRange(std.aju* vector, google.LogSink** _First, google.LogSink** _Last) {
        DestroySinkRange(_First, _Last, AllocatorOf((std.ajv*)vector));
    }
    internal static unsafe uint SinkVectorMaxSize(std.aju* vector) {
        uint maxSize = WrappedAllocatorMaxSize(AllocatorOfConst((std.ajv*)vector), default(std._Nil));
        return maxSize;
    }
    internal static unsafe uint SinkVectorUnusedCapacity(std.aju* vector) {
        // Unused capacity is end - last; for example, capacity 6 holding 4 elements gives 2.
        uint unused = (uint)(*VectorEndConst((std.ajv*)vector) - *VectorLastConst((std.ajv*)vector));
        return unused;
    }
    internal static unsafe std.aka* PairValConst(std.ajz* pair) {
        std.aka* values = (std.aka*)pair;
        return values;
    }
    internal static unsafe std.aka* PairVal(std.ajz* pair) {
        std.aka* values = (std.aka*)pair;
        return values;
    }
    internal static unsafe uint WrappedAllocatorMaxSize(std.ajw* allocator, std._Nil tag) {
        uint maxSize = TraitsMaxSize((std.ajy*)allocator);
        return maxSize;
    }
    internal static unsafe google.LogSink** AllocateSinks(std.ajw* allocator, uint _Count) {
        google.LogSink** block = AllocatorAllocate((std.ajy*)allocator, _Count);
        return block;
    }
    internal static unsafe google.LogSink*** VectorEndConst(std.ajv* storage) {
        google.LogSink*** end = (google.LogSink***)((nint)VectorValConst(storage) + 8);
        return end;
    }
    internal static unsafe std.ajw* AllocatorOfConst(std.ajv* storage) {
        std.ajw* allocator = PairAllocatorConst((std.ajz*)storage);
        return allocator;
    }
    internal static unsafe uint SinkVectorCapacity(std.aju* vector) {
        // Capacity is end - first in elements; a tidied vector has all three pointers null and
        // gives 0.
        uint capacity = (uint)(*VectorEndConst((std.ajv*)vector) - *VectorFirstConst((std.ajv*)vector));
        return capacity;
    }
    internal static unsafe void AllocatorDeallocate(std.ajy* allocator, google.LogSink** _Ptr, uint _Count) {
        idb(_Ptr, _Count);
    }
    internal static unsafe std.ajw* PairAllocatorConst(std.ajz* pair) {
        std.ajw* allocator = (std.ajw*)pair;
        return allocator;
    }
    internal static unsafe uint TraitsMaxSize(std.ajy* _Al) {
        uint maxSize = AllocatorMaxSize(_Al);
        return maxSize;
    }
    internal static unsafe google.LogSink** AllocatorAllocate(std.ajy* allocator, uint _Count) {
        google.LogSink** block = AllocateSinkArray(_Count, null, true);
        return block;
    }
    internal static unsafe uint AllocatorMaxSize(std.ajy* allocator) {
        // 1073741823 is the largest count whose byte size, count * 4 = 4294967292, still fits in a
        // 32-bit uint.
        uint maxSize = 1073741823u;
        return maxSize;
    }
    internal static unsafe std.cl* CheckLessThan(int* v1, int* v2, sbyte* exprtext) {
        std.cl* failure;
        // Returns null when the check holds; otherwise idf builds the result from both values and
        // the expression text.
        if (*v1 < *v2) {
            failure = null;
        } else {
            failure = idf(v1, v2, exprtext);
        }
        return failure;
    }
    internal static unsafe std.cl* CheckGreaterOrEqual(int* v1, int* v2, sbyte* exprtext) {
        std.cl* failure;
        // Same contract as CheckLessThan, with the comparison reversed to >=.
        if (*v1 >= *v2) {
            failure = null;
        } else {
            failure = idf(v1, v2, exprtext);
        }
        return failure;
    }
    internal static unsafe std.ed* WriteSignedChar(std.ed* _Ostr, sbyte _Ch) {
        std.ed* stream = dnb(_Ostr, _Ch);
        return stream;
    }
    internal static unsafe std.ed* WriteUnsignedChar(std.ed* _Ostr, byte _Ch) {
        // The byte is reinterpreted as signed, so 200 reaches dnb as -56 with the same bit
        // pattern.
        std.ed* stream = dnb(_Ostr, (sbyte)_Ch);
        return stream;
    }
    internal static unsafe int* MinInt(int* _Left, int* _Right) {
        int* smaller;
        // On equal values the left pointer is returned, since only a strictly smaller right
        // operand replaces it.
        if (*_Right < *_Left) {
            smaller = _Right;
        } else {
            smaller = _Left;
        }
        return smaller;
    }
    internal static unsafe void DestroySink(std.ajw* allocator, google.LogSink** _Ptr) {
        TraitsDestroy((std.ajy*)allocator, _Ptr);
    }
    internal static unsafe google.LogSink** AddressOf(google.LogSink** _Val) {
        google.LogSink** address = AddressOfImpl(_Val, default(std.bi));
        return address;
    }
    internal static unsafe void ConstructSinkCopy(std.ajw* allocator, google.LogSink** _Ptr, google.LogSink** value) {
        TraitsConstructCopy((std.ajy*)allocator, _Ptr, ForwardRef(value));
    }
    internal static unsafe void ConstructSinkMove(std.ajw* allocator, google.LogSink** _Ptr, google.LogSink** value) {
        TraitsConstructMove((std.ajy*)allocator, _Ptr, ForwardValue(value));
    }
    internal static unsafe std.cl* UninitializedCopyStrings(std.cl* _First, std.cl* _Last, std.cl* _Dest) {
        std._Nonscalar_ptr_iterator_tag category = duz(_First, _Dest);
        std.cl* end = UninitializedCopyStrings(_First, _Last, _Dest, category);
        return end;
    }
    internal static unsafe std.ajz* ConstructCompressedPair(std.ajz* pair, std._One_then_variadic_args_t tag, std.ajy* _Val1) {
        ConstructWrappedAllocator((std.ajw*)pair, ForwardAllocator(_Val1));
        ConstructVectorVal((std.aka*)pair);
        return pair;
    }
    internal static unsafe google.LogSink** SinkVectorUmove(std.aju* vector, google.LogSink** _First, google.LogSink** _Last, google.LogSink** _Ptr) {
        google.LogSink** end = idn(_First, _Last, _Ptr, AllocatorOf((std.ajv*)vector));
        return end;
    }
    internal static unsafe void DestroySinkRange(google.LogSink** _First, google.LogSink** _Last, std.ajw* _Al) {
        std._Scalar_ptr_iterator_tag category = PointerCategory(_First, _Last);
        DestroySinkRange(_First, _Last, _Al, category);
    }
    internal static unsafe google.LogSink** AllocateSinkArray(uint _Count, google.LogSink** typeTag, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool _Try_aligned_allocation) {
        // A zero count allocates nothing and returns null, and SinkVectorTidy only deallocates
        // when first is non-null.
        if (_Count == 0u) {
            return null;
        }
        // Rejected before multiplying, so _Count * 4 below cannot overflow.
        if (1073741823u < _Count) {
            iwx();
        }
        uint bytes = _Count * 4u;
        void* block;
        // Blocks of 4096 bytes or more, that is 1024 or more pointers, get the over-allocated,
        // aligned path.
        if (_Try_aligned_allocation && 4096u <= bytes) {
            // The 35 extra bytes cover up to 31 bytes of alignment slack plus 4 bytes for the
            // hidden raw pointer; the check after it catches the sum wrapping around.
            uint padded = bytes + 35u;
            if (padded <= bytes) {
                iwx();
            }
            void* raw = @new(padded);
            if (raw == null) {
                _invalid_parameter_noinfo_noreturn();
            }
            // Rounds raw + 35 down to a multiple of 32. Example: raw 0x1000 gives 0x1023, masked
            // to 0x1020, and the raw pointer is stored at 0x101C, just below the returned block,
            // so it can be found again when the block is freed.
            block = (void*)(((nuint)raw + 35u) & ~(nuint)31u);
            ((void**)block)[-1] = raw;
        } else {
            block = @new(bytes);
            if (block == null) {
                _invalid_parameter_noinfo_noreturn();
            }
        }
        return (google.LogSink**)block;
    }
    /// <summary>
    /// Zeroes first, last and end, which gives an empty vector with no buffer.
    /// </summary>
    internal static unsafe std.aka* ConstructVectorVal(std.aka* values) {
        *(int*)values = 0;
        *(int*)((nint)values + 4) = 0;
        *(int*)((nint)values + 8) = 0;
        return values;
    }
    internal static unsafe std.ajw* ConstructWrappedAllocator(std.ajw* allocator, std.ajy* _Right) {
        ConstructAllocator((std.ajy*)allocator, _Right);
        return allocator;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.ajy* ConstructAllocator(std.ajy* allocator, std.ajy* other) {
        return allocator;
    }
    internal static unsafe void TraitsDestroy(std.ajy* _Al, google.LogSink** _Ptr) {
        AllocatorDestroy(_Al, _Ptr);
    }
    internal static unsafe google.LogSink** AddressOfImpl(google.LogSink** _Val, std.bi tag) {
        return _Val;
    }
    internal static unsafe google.LogSink** ForwardRef(google.LogSink** _Arg) {
        return _Arg;
    }
    internal static unsafe void TraitsConstructCopy(std.ajy* _Al, google.LogSink** _Ptr, google.LogSink** value) {
        AllocatorConstructCopy(_Al, _Ptr, ForwardRef(value));
    }
    internal static unsafe google.LogSink** ForwardValue(google.LogSink** _Arg) {
        return _Arg;
    }
    internal static unsafe void TraitsConstructMove(std.ajy* _Al, google.LogSink** _Ptr, google.LogSink** value) {
        AllocatorConstructMove(_Al, _Ptr, ForwardValue(value));
    }
    internal static unsafe std.cl* UninitializedCopyStrings(std.cl* _First, std.cl* _Last, std.cl* _Dest, std._Nonscalar_ptr_iterator_tag category) {
        // Walks both ranges in 24-byte steps, one string object per step, and calls jan on each
        // destination slot with duj of the source; the return value is one past the last
        // destination written.
        while (_First != _Last) {
            jan(_Dest, duj(_First));
            _Dest = (std.cl*)((nint)_Dest + 24);
            _First = (std.cl*)((nint)_First + 24);
        }
        return _Dest;
    }
    internal static unsafe std.ajy* ForwardAllocator(std.ajy* _Arg) {
        return _Arg;
    }
    internal static unsafe std._Scalar_ptr_iterator_tag PointerCategory(google.LogSink** first, google.LogSink** last) {
        return default(std._Scalar_ptr_iterator_tag);
    }
    /// <summary>
    /// Does nothing for this tag, so destroying a range of sink pointers only releases memory later
    /// and calls nothing per element.
    /// </summary>
    internal static unsafe void DestroySinkRange(google.LogSink** _First, google.LogSink** _Last, std.ajw* _Al, std._Scalar_ptr_iterator_tag category) {
    }
    internal static unsafe void WriteCheckOpValue(std.ed* os, int* v) {
        ixc(os, *v);
    }
    internal static unsafe void AllocatorDestroy(std.ajy* allocator, google.LogSink** _Ptr) {
    }
    internal static unsafe void AllocatorConstructCopy(std.ajy* allocator, google.LogSink** _Ptr, google.LogSink** value) {
        // Gets the slot from the two-argument @new with the target address and, when that is
        // non-null, copies the pointer value into it.
        google.LogSink** slot = (google.LogSink**)@new(4u, (void*)_Ptr);
        if (slot != null) {
            *slot = *ForwardRef(value);
        }
    }
    internal static unsafe void AllocatorConstructMove(std.ajy* allocator, google.LogSink** _Ptr, google.LogSink** value) {
        // Identical to the copy form: moving a raw pointer is just copying its value.
        google.LogSink** slot = (google.LogSink**)@new(4u, (void*)_Ptr);
        if (slot != null) {
            *slot = *ForwardValue(value);
        }
    }
    internal static unsafe google.LogSink** Unfancy(google.LogSink** _Src) {
        return _Src;
    }
    internal static unsafe google.LogSink** UninitializedMoveSinks(google.LogSink** _First, google.LogSink** _Last, google.LogSink** _Dest, std.ajw* _Al) {
        std._Scalar_ptr_iterator_tag category = PointerCategory(_First, _Dest);
        // The value passed for the tag is always null; only its type matters.
        google.LogSink** end = CopySinksTrivially(_First, _Last, _Dest, _Al, NullSinkTag(_First), category);
        return end;
    }
    internal static unsafe google.LogSink*** AssignSinkPointer(google.LogSink*** _Dest, google.LogSink** _Src) {
        *_Dest = _Src;
        return _Dest;
    }
    internal static unsafe google.LogSink** NullSinkTag(google.LogSink** value) {
        return null;
    }
    internal static unsafe google.LogSink** CopySinksTrivially(google.LogSink** _First, google.LogSink** _Last, google.LogSink** _Dest, std.ajw* allocator, google.LogSink** valueTag, std._Scalar_ptr_iterator_tag category) {
        uint count = (uint)(_Last - _First);
        // Moves count * 4 bytes with memmove, so the ranges may overlap, and returns _Dest
        // advanced past the last copied pointer.
        google.LogSink** end = (google.LogSink**)((nint)memmove((void*)_Dest, (void*)_First, count * 4u) + (int)(count * 4u));
        return end;
    }
    internal static unsafe int safe_vsnprintf(sbyte* str, uint size, sbyte* format, sbyte* ap) {
        int written;
        // A zero size returns -1 without touching str.
        if (size == 0u) {
            written = -1;
        } else {
            *(sbyte*)((nint)str + (int)(size - 1u)) = 0;
            written = _vsnprintf(str, size - 1u, format, ap);
        }
        return written;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool AppendFormatted(sbyte** buf, int* size, sbyte* format, sbyte* ap) {
        int written = safe_vsnprintf(*buf, (uint)(*size), format, ap);
        // Fails on a negative result (an error or truncated output) and leaves buf and size
        // unchanged in that case.
        if (written < 0 || written > *size) {
            return false;
        }
        *size -= written;
        *buf += written;
        return true;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CompareAndSwapBool(bool* ptr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool oldval, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool newval) {
        // Returns the value seen before any change; the caller knows the swap happened when this
        // equals oldval.
        bool previous = *(byte*)ptr != 0;
        if (previous == oldval) {
            *ptr = newval;
        }
        return previous;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsLoggingInitialized() {
        // Logging counts as initialized once daj is non-null.
        return daj != null;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsMainThread() {
        // Before initialization every thread is treated as the main thread.
        if (daj == null) {
            return true;
        }
        // After initialization, only the thread whose id equals dan counts as the main thread.
        return GetCurrentThreadId() == dan;
    }
    internal static long UsecToCycles(long usec) {
        // Returns its input unchanged, so one cycle is taken to be one microsecond.
        return usec;
    }
    internal static double WallTimeSeconds() {
        // Scales iei's count by 1e-6, so 2,500,000 becomes 2.5.
        double seconds = iei() * 1e-06;
        return seconds;
    }
    internal static void InitMainThreadPid() {
        // Stores the current process id in dah, the value that GetMainThreadPid and PidHasChanged
        // read.
        dah = _getpid();
    }
    internal static int GetMainThreadPid() {
        int pid = dah;
        return pid;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool PidHasChanged() {
        bool changed;
        int pid = _getpid();
        // On a change dah is updated to the new pid, so a second call in the same process returns
        // false.
        if (dah == pid) {
            changed = false;
        } else {
            dah = pid;
            changed = true;
        }
        return changed;
    }
    internal static int GetLoggingThreadId() {
        int id = (int)GetCurrentThreadId();
        return id;
    }
    internal static unsafe sbyte* BaseName(sbyte* filepath) {
        // Looks for the last '/' (47) first; the last '\\' (92) is searched for only when the path
        // has no '/' at all. So "a/b\\c.cc" gives "b\\c.cc", while "dir\\x.cc" gives "x.cc".
        sbyte* separator = strrchr(filepath, 47);
        if (separator == null) {
            separator = strrchr(filepath, 92);
        }
        // A path with no separator comes back whole, as the same pointer that was passed in.
        return separator != null ? separator + 1 : filepath;
    }
    internal static void RunLoggingUtilitiesHook() {
        iet();
    }
    internal static unsafe google.glog_internal_namespace_.CrashReason* CompareAndSwapCrashReason(google.glog_internal_namespace_.CrashReason** ptr, google.glog_internal_namespace_.CrashReason* oldval, google.glog_internal_namespace_.CrashReason* newval) {
        // Swaps only when the current value equals oldval and returns the prior value, as
        // CompareAndSwapBool does for booleans.
        google.glog_internal_namespace_.CrashReason* previous = *ptr;
        if (previous == oldval) {
            *ptr = newval;
        }
        return previous;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool MatchPattern(sbyte* pattern, uint patt_len, sbyte* str, uint str_len) {
        uint p = 0u;
        uint s = 0u;
        while (true) {
            // Matching runs on explicit lengths, so neither string needs a terminator. '?' matches
            // any single character and '*' any run of characters.
            if (p == patt_len && s == str_len) {
                return true;
            }
            if (p == patt_len) {
                return false;
            }
            if (s == str_len) {
                // Once the string is used up, only a single remaining '*' still matches; a
                // leftover '?' does not.
                return p + 1u == patt_len && pattern[p] == '*';
            }
            // Leaves the loop on the first pair that neither matches literally nor via '?'; the
            // check below then allows that only for a '*'.
            if (pattern[p] != str[s] && pattern[p] != '?') {
                break;
            }
            p++;
            s++;
        }
        if (pattern[p] != '*') {
            return false;
        }
        // A trailing '*' matches whatever is left of the string.
        if (p + 1u == patt_len) {
            return true;
        }
        // Tries the rest of the pattern against each suffix of the string. Example: "a*c" against
        // "abc" fails on "bc" and then matches "c".
        do {
            if (MatchPattern(pattern + (p + 1u), patt_len - (p + 1u), str + s, str_len - s)) {
                return true;
            }
            s++;
        } while (s != str_len);
        return false;
    }
    internal static unsafe google.VModuleInfo* ConstructVModuleInfo(google.VModuleInfo* info) {
        // The info record starts with a string, constructed in place here.
        ConstructStringSubstring((std.cl*)info);
        return info;
    }
    internal static unsafe Logger* ConstructLogger(Logger* logger) {
        return logger;
    }
    internal static unsafe void DestroyLogger(Logger* logger) {
    }
    internal static void ShutdownLoggingOnExit() {
        ShutdownLogging();
    }
    internal static unsafe MD5* ConstructMd5(MD5* md5) {
        // Every overload resets the state first, so a constructed object never carries data from
        // an earlier message.
        Md5Init(md5);
        return md5;
    }
    internal static unsafe MD5* ConstructMd5(MD5* md5, void* input, uint length) {
        Md5Init(md5);
        Md5Update(md5, input, length);
        return md5;
    }
    internal static unsafe MD5* ConstructMd5(MD5* md5, std.cl* str) {
        Md5Init(md5);
        Md5Update(md5, str);
        return md5;
    }
    internal static unsafe MD5* ConstructMd5(MD5* md5, std.ako* @in) {
        Md5Init(md5);
        // The stream is fed through ift after the reset.
        ift(md5, @in);
        return md5;
    }
    internal static unsafe byte* Md5Digest(MD5* md5) {
        // The byte at offset 104 marks a finished digest. The first call sets it and runs ifu;
        // later calls return the same 16-byte area at offset 88 without running ifu again until
        // Md5Update clears the flag.
        if (*(byte*)((nint)md5 + 104) == 0) {
            *(sbyte*)((nint)md5 + 104) = 1;
            ifu(md5);
        }
        byte* digest = (byte*)((nint)md5 + 88);
        return digest;
    }
    internal static unsafe void Md5Init(MD5* md5) {
        *(sbyte*)((nint)md5 + 104) = 0;
        *(int*)((nint)md5 + 20) = 0;
        *(int*)((nint)md5 + 16) = 0;
        *(int*)((nint)md5) = 1732584193;
        *(int*)((nint)md5 + 4) = -271733879;
        *(int*)((nint)md5 + 8) = -1732584194;
        *(int*)((nint)md5 + 12) = 271733878;
    }
    internal static unsafe void Md5Update(MD5* md5, void* input, uint length) {
        Md5Update(md5, (byte*)input, length);
    }
    internal static unsafe void Md5Update(MD5* md5, std.cl* str) {
        Md5Update(md5, (byte*)dms(str), StringSize(str));
    }
    internal static unsafe void Md5Update(MD5* md5, byte* input, uint length) {
        *(sbyte*)((nint)md5 + 104) = 0;
        uint* bitCount = (uint*)((nint)md5 + 16);
        byte* buffer = (byte*)((nint)md5 + 24);
        // The buffered byte count is the bit count divided by 8, modulo 64; for example, 80 bits
        // already counted give index 10.
        uint index = bitCount[0] >> 3 & 63u;
        bitCount[0] += length << 3;
        // If the low word wrapped around while adding length * 8, one is carried into the high
        // word.
        if (bitCount[0] < length << 3) {
            bitCount[1] += 1u;
        }
        // Also adds the top three bits of length that the shift by 3 pushed out of the low word.
        bitCount[1] += length >> 29;
        uint partLength = 64u - index;
        uint offset;
        // Example: index 10 with length 60 gives partLength 54. The buffer is filled and
        // processed, no full 64-byte block follows, and the remaining 6 bytes are kept at
        // buffer[0].
        if (length >= partLength) {
            memcpy((void*)(buffer + index), (void*)input, partLength);
            ifv(md5, buffer);
            // Processes the following full 64-byte blocks straight from the input, without copying
            // them into the buffer.
            for (offset = partLength; offset + 63u < length; offset += 64u) {
                ifv(md5, input + offset);
            }
            index = 0u;
        } else {
            offset = 0u;
        }
        // Any leftover bytes (fewer than 64) wait in the buffer for the next update or for the
        // digest.
        memcpy((void*)(buffer + index), (void*)(input + offset), length - offset);
    }
    internal static unsafe void Md5Encode(MD5* md5, uint* input, byte* output, uint length) {
        for (uint word = 0u, position = 0u; position < length; word++, position += 4u) {
            // Writes each 32-bit word as 4 bytes, lowest byte first; length counts bytes and
            // should be a multiple of 4.
            output[position] = (byte)(input[word] & 255u);
            output[position + 1u] = (byte)(input[word] >> 8 & 255u);
            output[position + 2u] = (byte)(input[word] >> 16 & 255u);
            output[position + 3u] = (byte)(input[word] >> 24 & 255u);
        }
    }
    internal static unsafe void Md5Decode(MD5* md5, byte* input, uint* output, uint length) {
        for (uint word = 0u, position = 0u; position < length; word++, position += 4u) {
            // The inverse of Md5Encode: every 4 input bytes, lowest first, become one word.
            output[word] = (uint)(input[position] | input[position + 1u] << 8 | input[position + 2u] << 16 | input[position + 3u] << 24);
        }
    }
    internal static unsafe std.akp* CloseFileBuffer(std.akp* fileBuffer) {
        std.akp* result = fileBuffer;
        // The int at offset 76 holds the open file; when it is 0 nothing is closed and null is
        // returned.
        if (*(int*)((nint)fileBuffer + 76) == 0) {
            result = null;
        } else {
            // Runs igb and fclose in turn; failure of either makes the result null, but fclose
            // runs even after igb fails.
            if (!igb(fileBuffer)) {
                result = null;
            }
            if (fclose(*(int*)((nint)fileBuffer + 76)) != 0) {
                result = null;
            }
        }
        // The buffer is reset with the close flag on every path, including when no file was open.
        igc(fileBuffer, 0, std.akp._Initfl._Closefl);
        return result;
    }
    internal static unsafe void AddNoticeListener(INoticeListener* listener) {
        // Both calls get the manager from igp and add or remove the listener through it.
        igy(igp(), listener);
    }
    internal static unsafe void RemoveNoticeListener(INoticeListener* listener) {
        igz(igp(), listener);
    }
    internal static unsafe void DestroyNoticeManager() {
        // igx runs before the manager is deleted, and ddh is nulled afterwards so that a second
        // call does nothing.
        if (ddh != null) {
            igx(ddh);
            NoticeManager* manager = ddh;
            if (manager != null) {
                DeleteNoticeManager(manager, 1u);
            }
            ddh = null;
        }
    }
    internal static unsafe void* DeleteNoticeManager(NoticeManager* manager, uint flags) {
        igo(manager);
        if ((flags & 1u) != 0u) {
            // The 76-byte block is freed only when bit 0 of flags is set; the destructor igo
            // always runs.
            delete((void*)manager, 76u);
        }
        return (void*)manager;
    }
    internal static unsafe uint NoticeThreadProc(void* arg) {
        // The thread argument must be the manager pointer; the thread returns 0 once igu returns.
        NoticeManager* manager = (NoticeManager*)arg;
        igu(manager);
        return 0u;
    }
    internal static unsafe void DestroyNoticeMessage(s_msg* message) {
        // The message's string lives at offset 16; construction and destruction both go through
        // that field.
        dhm((std.ext_string*)((nint)message + 16));
    }
    internal static unsafe s_msg* ConstructNoticeMessage(s_msg* message) {
        ConstructExtStringSubstring((std.ext_string*)((nint)message + 16));
        return message;
    }
    internal static unsafe void HandleNoticeMessage(NoticeManager* manager, std.ext_string* msg, uint sz) {
        // The manager and size arguments are not used; only the message string reaches dze.
        dze((std.cl*)msg);
    }
    internal static unsafe INoticeListener** ListenerIteratorValue(std.alg* iterator) {
        INoticeListener** value = iij((std.alc*)iterator);
        return value;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ListenerIteratorNotEqual(std.alc* iterator, std.alc* _Right) {
        // Defined as the negation of ListenerIteratorsEqual, so both always agree.
        return !ListenerIteratorsEqual(iterator, _Right);
    }
    internal static unsafe std.alg* ListenerListBegin(std.alh* list, std.alg* result) {
        // Begin and end are both built with iig, from the list head given by iik and the value
        // given by iil; end applies iin to the head first.
        iig(result, *(int*)iik((std.alo*)list), iil((std.alo*)list));
        return result;
    }
    internal static unsafe std.alg* ListenerListEnd(std.alh* list, std.alg* result) {
        iig(result, *(int*)iin(*(int*)iik((std.alo*)list)), iil((std.alo*)list));
        return result;
    }
    internal static unsafe s_msg* MessageQueueFront(std.ali* queue) {
        // Returns the front element through iix without removing it from the queue.
        s_msg* front = iix((std.alf*)queue);
        return front;
    }
}
