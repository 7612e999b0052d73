/*
 * Low-level helpers that work on raw memory at fixed byte offsets. They fill and compare wide
 * characters, and the WideString* methods compare, append, replace and move the contents of a da.
 * Iterators here keep a char pointer at offset 0. Other groups store serial settings in a
 * SerialImpl or Timeout, start and stop a Windows hosted network through a WIFIMAIN handle, manage
 * a vector of 24-byte ext_string elements, search and compare narrow strings, and build the
 * normalization tables once. Most public-facing methods only clamp their arguments and pass them
 * on, and the private helpers do the actual work.
 */
using System;
using System.Runtime.InteropServices;
using std;
using serial;

internal unsafe partial class Module1
{
    internal static char* wmemset(char* _S, [MarshalAs(UnmanagedType.U2)] char _C, uint _N)
    {
        // Writes _N copies of _C forward from _S and returns the start pointer, not the end. With
        // _N of 0, nothing is written.
        char* current = _S;
        while (0u < _N)
        {
            *current = _C;
            current++;
            _N--;
        }
        char* result = _S;
        return result;
    }

    internal static int WideCharsCompare(char* _First1, char* _First2, uint _Count)
    {
        int compared;
        {
            // A zero count gives 0 without calling wmemcmp, so the pointers are not read at all.
            if (_Count == 0u)
            {
                compared = 0;
            }
            else
            {
                compared = wmemcmp(_First1, _First2, _Count);
            }
        }
        int result = compared;
        return result;
    }

    internal static char* WideCharsFill(char* _First, uint _Count, [MarshalAs(UnmanagedType.U2)] char _Ch)
    {
        // Only the argument order differs from wmemset, where the fill character comes before the
        // count.
        char* result = wmemset(_First, _Ch, _Count);
        return result;
    }

    internal static void DestroyLogicError(std.logic_error* self)
    {
        // An invalid_argument is torn down through DestroyLogicError, and both end in dgp, which
        // gets the object as an exception pointer.
        dgp((std.exception*)self);
    }

    internal static void DestroyInvalidArgument(std.invalid_argument* self)
    {
        DestroyLogicError((std.logic_error*)self);
    }

    /// <summary>
    /// Fills five consecutive 4-byte fields at offsets 0 to 16 in this order: inter-byte, read
    /// constant, read multiplier, write constant, write multiplier.
    /// </summary>
    internal static Timeout* ConstructTimeout(Timeout* self, uint inter_byte_timeout_, uint read_timeout_constant_, uint read_timeout_multiplier_, uint write_timeout_constant_, uint write_timeout_multiplier_)
    {
        *(int*)self = (int)inter_byte_timeout_;
        *(int*)((byte*)self + 4) = (int)read_timeout_constant_;
        *(int*)((byte*)self + 8) = (int)read_timeout_multiplier_;
        *(int*)((byte*)self + 12) = (int)write_timeout_constant_;
        *(int*)((byte*)self + 16) = (int)write_timeout_multiplier_;
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool SerialImplIsOpen(Serial.SerialImpl* self)
    {
        // The byte at offset 32 is the open flag. Every setter below tests the same byte.
        bool result = (*((byte*)self + 32) != 0);
        return result;
    }

    /// <summary>
    /// Each setter below stores its value first and calls eld only while the open flag at offset 32
    /// is set. On a closed port the value is only stored. The fields are baudrate at 56, parity at
    /// 60, bytesize at 64, stopbits at 68 and flowcontrol at 72.
    /// </summary>
    internal static void SerialImplSetBaudrate(Serial.SerialImpl* self, uint baudrate)
    {
        *(int*)((byte*)self + 56) = (int)baudrate;
        if (*((byte*)self + 32) != 0)
        {
            eld(self);
        }
    }

    internal static uint SerialImplGetBaudrate(Serial.SerialImpl* self)
    {
        uint result = (uint)(*(int*)((byte*)self + 56));
        return result;
    }

    internal static void SerialImplSetBytesize(Serial.SerialImpl* self, bytesize_t bytesize)
    {
        *(int*)((byte*)self + 64) = (int)bytesize;
        if (*((byte*)self + 32) != 0)
        {
            eld(self);
        }
    }

    internal static bytesize_t SerialImplGetBytesize(Serial.SerialImpl* self)
    {
        bytesize_t result = (bytesize_t)(*(int*)((byte*)self + 64));
        return result;
    }

    internal static void SerialImplSetParity(Serial.SerialImpl* self, parity_t parity)
    {
        *(int*)((byte*)self + 60) = (int)parity;
        if (*((byte*)self + 32) != 0)
        {
            eld(self);
        }
    }

    internal static parity_t SerialImplGetParity(Serial.SerialImpl* self)
    {
        parity_t result = (parity_t)(*(int*)((byte*)self + 60));
        return result;
    }

    internal static void SerialImplSetStopbits(Serial.SerialImpl* self, stopbits_t stopbits)
    {
        *(int*)((byte*)self + 68) = (int)stopbits;
        if (*((byte*)self + 32) != 0)
        {
            eld(self);
        }
    }

    internal static stopbits_t SerialImplGetStopbits(Serial.SerialImpl* self)
    {
        stopbits_t result = (stopbits_t)(*(int*)((byte*)self + 68));
        return result;
    }

    internal static void SerialImplSetFlowcontrol(Serial.SerialImpl* self, flowcontrol_t flowcontrol)
    {
        *(int*)((byte*)self + 72) = (int)flowcontrol;
        if (*((byte*)self + 32) != 0)
        {
            eld(self);
        }
    }

    internal static flowcontrol_t SerialImplGetFlowcontrol(Serial.SerialImpl* self)
    {
        flowcontrol_t result = (flowcontrol_t)(*(int*)((byte*)self + 72));
        return result;
    }

    internal static int WideStringCompare(da* self, da* _Right)
    {
        // Compares all of self, from offset 0 for the length at diu, with all of _Right, from its
        // dib pointer for dij(_Right) characters.
        int result = WideStringCompare(self, 0u, (uint)(*(int*)diu((et*)self)), dib((et*)_Right), dij(_Right));
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool WideStringEmpty(da* self)
    {
        int flag;
        // The da is empty exactly when the length word read through diu is 0.
        if (*(int*)diu((et*)self) == 0)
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

    internal static char* WideStringCStr(da* self)
    {
        char* result = dib((et*)self);
        return result;
    }

    internal static be* WideStringEnd(da* self, be* f)
    {
        // dib returns a char pointer, so adding the length steps that many characters, not bytes.
        // A length of 3 puts the end iterator 6 bytes past the start.
        InitWideStringConstIterator(f, dib((et*)self) + *(int*)diu((et*)self), (_Container_base0*)diw((et*)self));
        be* result = f;
        return result;
    }

    internal static be* WideStringBegin(da* self, be* f)
    {
        InitWideStringConstIterator(f, dib((et*)self), (_Container_base0*)diw((et*)self));
        be* result = f;
        return result;
    }

    /// <summary>
    /// IteratorAdopt runs before the pointer is stored at offset 0. enb and eny read that same
    /// pointer back.
    /// </summary>
    internal static be* InitWideStringConstIterator(be* self, char* _Parg, _Container_base0* _Pstring)
    {
        IteratorAdopt((_Iterator_base0*)self, (void*)_Pstring);
        *(char**)self = _Parg;
        return self;
    }

    internal static char* emw(bg* self)
    {
        // Returns the char pointer kept at offset 0 of the iterator, read through enb.
        char* result = enb((be*)self);
        return result;
    }

    internal static void emx(et* self, fj* _Al)
    {
        // enn goes to its tagged overload, which ends in enz. enz hands back _Left unchanged.
        enn(jaf(self), _Al);
    }

    internal static int WideStringCompare(da* self, uint _Off, uint _N0, char* _Ptr, uint _Count)
    {
        // An _Off past the length calls dju. An _Off equal to the length is accepted and compares
        // an empty range.
        if ((uint)(*(int*)diu((et*)self)) < _Off)
        {
            dju(self);
        }
        // Clamps _N0 so that the range stays inside the string. For length 5 and _Off 3, any _N0
        // above 2 becomes 2.
        if ((uint)(*(int*)diu((et*)self) - (int)_Off) < _N0)
        {
            _N0 = (uint)(*(int*)diu((et*)self)) - _Off;
        }
        int compared;
        uint prefixResult;
        uint compareLength;
        if (_N0 < _Count)
        {
            compareLength = _N0;
        }
        else
        {
            compareLength = _Count;
        }
        // Only the shorter length is compared by characters. When that prefix matches, the lengths
        // decide the order.
        prefixResult = (uint)WideCharsCompare(dib((et*)self) + (int)_Off, _Ptr, compareLength);
        if (prefixResult != 0u)
        {
            compared = (int)prefixResult;
        }
        else
        {
            int lengthOrder;
            // A shorter or equal-length range ranks first. For example, "abc" against "ab" has an
            // equal 2-character prefix and _N0 3 > _Count 2, so the result is 1.
            if (_N0 < _Count)
            {
                lengthOrder = -1;
            }
            else
            {
                int sameOrLonger;
                if (_N0 == _Count)
                {
                    sameOrLonger = 0;
                }
                else
                {
                    sameOrLonger = 1;
                }
                lengthOrder = sameOrLonger;
            }
            compared = lengthOrder;
        }
        int result = compared;
        return result;
    }

    internal static bg* WideStringEnd(da* self, bg* f)
    {
        // This is the mutable counterpart of the const End and Begin. It uses izv, jad and jae in
        // place of dib, diu and diw.
        InitWideStringIterator(f, izv((et*)self) + *(int*)jad((et*)self), (_Container_base0*)jae((et*)self));
        bg* result = f;
        return result;
    }

    internal static bg* WideStringBegin(da* self, bg* f)
    {
        InitWideStringIterator(f, izv((et*)self), (_Container_base0*)jae((et*)self));
        bg* result = f;
        return result;
    }

    /// <summary>
    /// Appends _Count copies of _Ch. If the current size plus _Count would reach WideStringNpos, djh is
    /// called. A zero count leaves the string unchanged.
    /// </summary>
    internal static da* WideStringAppend(da* self, uint _Count, [MarshalAs(UnmanagedType.U2)] char _Ch)
    {
        // Written as a subtraction so that size + _Count is never computed when it could wrap.
        if ((uint)(WideStringNpos - *(int*)jad((et*)self)) <= _Count)
        {
            djh(self);
        }
        if (0u < _Count)
        {
            // The new size is computed before dji. ene then writes at the old size read from jad,
            // so the fill starts at the current end, and djj is given the new size afterwards.
            uint newSize = (uint)(*(int*)jad((et*)self)) + _Count;
            // When dji returns false, nothing is written and the size is left unchanged.
            if (dji(self, newSize, false))
            {
                ene(self, (uint)(*(int*)jad((et*)self)), _Count, _Ch);
                djj(self, newSize);
            }
        }
        da* result = self;
        return result;
    }

    internal static da* WideStringPlusAssign(da* self, da* _Right)
    {
        // Appends the whole of _Right through the overload that uses offset 0 and WideStringNpos.
        da* result = WideStringAppend(self, _Right);
        return result;
    }

    internal static void WideStringTakeContents(da* self, da* _Right)
    {
        // Uses the capacity word read through dit. Below 8, the characters are copied with dgc,
        // length + 1 characters, including the one just past the size. At 8 or more, dkw works on
        // the two div slots instead.
        if ((uint)(*(int*)dit((et*)_Right)) < 8u)
        {
            dgc((char*)div((et*)self), (char*)div((et*)_Right), (uint)(*(int*)jad((et*)_Right) + 1));
        }
        else
        {
            dkw(jaf((et*)self), (char**)div((et*)self), (char**)div((et*)_Right));
            *(int*)div((et*)_Right) = 0;
        }
        *(int*)jad((et*)self) = *(int*)jad((et*)_Right);
        *(int*)dit((et*)self) = *(int*)dit((et*)_Right);
        dii(_Right, false, 0u);
    }

    internal static char* enb(be* self)
    {
        char* result = *(char**)self;
        return result;
    }

    internal static bg* InitWideStringIterator(bg* self, char* _Parg, _Container_base0* _Pstring)
    {
        // The mutable iterator shares the const iterator's layout, so one initializer serves both.
        InitWideStringConstIterator((be*)self, _Parg, _Pstring);
        return self;
    }

    internal static da* WideStringAppend(da* self, da* _Right)
    {
        // A count of WideStringNpos is clamped to the rest of _Right in the overload it calls.
        da* result = WideStringAppend(self, _Right, 0u, WideStringNpos);
        return result;
    }

    internal static da* jab(da* self, da* _Right)
    {
        // dii(self, false, 0) runs on self before _Right's contents are taken.
        // WideStringTakeContents later calls dii with the same arguments for _Right.
        diy((et*)self, (eu*)eno(jaf((et*)_Right)));
        dii(self, false, 0u);
        WideStringTakeContents(self, enm(_Right));
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool WideIteratorsEqual(be* self, be* _Right)
    {
        // CheckWideIteratorsCompatible does nothing, so iterators from different containers are not rejected. Equality
        // compares only the pointer at offset 0.
        if ((nint)IteratorGetContainer((_Iterator_base0*)self) != (nint)IteratorGetContainer((_Iterator_base0*)_Right))
        {
            CheckWideIteratorsCompatible(self, _Right);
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

    internal static da* WideStringAppend(da* self, da* _Right, uint _Roff, uint _Count)
    {
        // An _Roff past _Right's length calls dju. The count is then clamped to what remains. For
        // example, _Right length 5 and _Roff 2 give at most 3.
        if (dij(_Right) < _Roff)
        {
            dju(self);
        }
        uint size = dij(_Right) - _Roff;
        if (size < _Count)
        {
            _Count = size;
        }
        // Same guard as the fill overload: djh is called when the current size plus _Count would
        // reach WideStringNpos.
        if ((uint)(WideStringNpos - *(int*)jad((et*)self)) <= _Count)
        {
            djh(self);
        }
        if (0u < _Count)
        {
            size = (uint)(*(int*)jad((et*)self)) + _Count;
            if (dji(self, size, false))
            {
                // Copies from _Right's dib pointer at _Roff to the old end of self, which is izv
                // plus the size read before djj.
                dgb(izv((et*)self) + *(int*)jad((et*)self), dib((et*)_Right) + (int)_Roff, _Count);
                djj(self, size);
            }
        }
        da* result = self;
        return result;
    }

    internal static void CheckWideIteratorsCompatible(be* self, be* other)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool enk(fj* _Left, fj* _Right)
    {
        int flag;
        // enx returns eoa's result, and eoa returns true for every pair, so enk returns false for
        // every pair.
        if (!enx(_Left, _Right))
        {
            flag = 1;
        }
        else
        {
            flag = 0;
        }
        bool result = (flag != 0);
        return result;
    }

    internal static da* enm(da* _Arg)
    {
        da* result = _Arg;
        return result;
    }

    internal static void enn(fj* _Left, fj* _Right)
    {
        ax tag = new ax();
        enn(_Left, _Right, tag);
    }

    internal static fj* eno(fj* _Arg)
    {
        fj* result = _Arg;
        return result;
    }

    internal static void enp(da* self, uint _Newcap)
    {
        // Only acts when _Newcap is not below the current size and differs from the capacity word
        // read through dit.
        if ((uint)(*(int*)jad((et*)self)) <= _Newcap && *(int*)dit((et*)self) != (int)_Newcap)
        {
            // djj is given the size read before dji ran.
            uint size = (uint)(*(int*)jad((et*)self));
            if (dji(self, _Newcap, true))
            {
                djj(self, size);
            }
        }
    }

    internal static int WideConstIteratorDifference(be* self, be* _Right)
    {
        CheckWideIteratorsCompatible(self, _Right);
        // Subtraction binds tighter than the shift, so the byte difference of the two offset-0
        // pointers is halved into characters. For example, pointers 0x1010 and 0x1000 give 16 >> 1
        // = 8.
        int result = *(int*)self - *(int*)_Right >> 1;
        return result;
    }

    internal static int WideIteratorDifference(bg* self, be* _Right)
    {
        int result = WideConstIteratorDifference((be*)self, _Right);
        return result;
    }

    internal static da* WideStringReplace(da* self, uint _Off, uint _N0, da* _Right, uint _Roff, uint _Count)
    {
        // Both offsets are checked before anything is clamped. An offset equal to the length is
        // allowed.
        if ((uint)(*(int*)jad((et*)self)) < _Off || dij(_Right) < _Roff)
        {
            dju(self);
        }
        if ((uint)(*(int*)jad((et*)self) - (int)_Off) < _N0)
        {
            _N0 = (uint)(*(int*)jad((et*)self)) - _Off;
        }
        uint tailLength;
        uint available = dij(_Right) - _Roff;
        if (available < _Count)
        {
            _Count = available;
        }
        // Calls djh when (size - _N0) + _Count would wrap a uint. The check is written as a
        // subtraction to avoid computing the wrapping sum.
        if (uint.MaxValue - _Count <= (uint)(*(int*)jad((et*)self) - (int)_N0))
        {
            djh(self);
        }
        // tailLength counts the characters after the replaced range. These shift by _Count - _N0.
        // For example, size 10, _Off 2 and _N0 3 give a tail of 5.
        tailLength = (uint)(*(int*)jad((et*)self)) - _N0 - _Off;
        uint newSize = (uint)(*(int*)jad((et*)self)) + _Count - _N0;
        // Storage is grown only when the result is longer. A shrinking replace works in the
        // existing buffer.
        if ((uint)(*(int*)jad((et*)self)) < newSize)
        {
            dji(self, newSize, false);
        }
        // With distinct strings, the tail is moved first to open or close the gap, and then the
        // replacement is copied in.
        if ((nint)self != (nint)_Right)
        {
            dgc(izv((et*)self) + (int)_Off + (int)_Count, izv((et*)self) + (int)_Off + (int)_N0, tailLength);
            dgb(izv((et*)self) + (int)_Off, dib((et*)_Right) + (int)_Roff, _Count);
        }
        else if (_Count <= _N0)
        {
            dgc(izv((et*)self) + (int)_Off, izv((et*)self) + (int)_Roff, _Count);
            dgc(izv((et*)self) + (int)_Off + (int)_Count, izv((et*)self) + (int)_Off + (int)_N0, tailLength);
        }
        else if (_Roff <= _Off)
        {
            dgc(izv((et*)self) + (int)_Off + (int)_Count, izv((et*)self) + (int)_Off + (int)_N0, tailLength);
            dgc(izv((et*)self) + (int)_Off, izv((et*)self) + (int)_Roff, _Count);
        }
        else if (_Off + _N0 <= _Roff)
        {
            dgc(izv((et*)self) + (int)_Off + (int)_Count, izv((et*)self) + (int)_Off + (int)_N0, tailLength);
            dgc(izv((et*)self) + (int)_Off, izv((et*)self) + (int)(_Roff + _Count - _N0), _Count);
        }
        else
        {
            dgc(izv((et*)self) + (int)_Off, izv((et*)self) + (int)_Roff, _N0);
            dgc(izv((et*)self) + (int)_Off + (int)_Count, izv((et*)self) + (int)_Off + (int)_N0, tailLength);
            dgc(izv((et*)self) + (int)_Off + (int)_N0, izv((et*)self) + (int)_Roff + (int)_Count, _Count - _N0);
        }
        // djj receives the size computed before any copying, size + _Count - _N0.
        djj(self, newSize);
        da* result = self;
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool enx(fj* _Left, fj* _Right)
    {
        bool result = eoa((eu*)_Left, (eu*)_Right);
        return result;
    }

    internal static void enn(fj* _Left, fj* _Right, ax tag)
    {
        enz(_Left, eno(_Right));
    }

    internal static char* eny(be* self)
    {
        char* result = *(char**)self;
        return result;
    }

    internal static fj* enz(fj* self, fj* _Right)
    {
        fj* result = self;
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool eoa(eu* left, eu* right)
    {
        bool result = true;
        return result;
    }

    internal static void AddPointerDistance(sbyte* _First, sbyte* _Last, uint* _Off, random_access_iterator_tag tag)
    {
        *(int*)_Off = (int)(*(int*)_Off + (_Last - _First));
    }

    internal static void AddWidePointerDistance(char* _First, char* _Last, uint* _Off, random_access_iterator_tag tag)
    {
        *(int*)_Off = (int)(*(int*)_Off + (_Last - _First));
    }

    internal static int WifiHostedNetworkForceStart(WIFIMAIN* self)
    {
        int result;
        uint status;
        _WLAN_HOSTED_NETWORK_REASON* failReason = null;
        status = 0u;
        // The handle is the pointer at offset 8. A null failure-reason pointer is passed, so no
        // reason comes back to this code.
        status = WlanHostedNetworkForceStart(*(void**)((byte*)self + 8), failReason, null);
        // Any nonzero status returns -1 and leaves the flag at offset 4 as it was. Only status 0
        // sets it.
        if (status != 0u)
        {
            result = -1;
        }
        else
        {
            *(sbyte*)((byte*)self + 4) = 1;
            result = 0;
        }
        return result;
    }

    internal static int WifiHostedNetworkForceStop(WIFIMAIN* self)
    {
        int result;
        uint status;
        _WLAN_HOSTED_NETWORK_REASON* failReason = null;
        status = 0u;
        // The force-started flag at offset 4 is cleared only when the stop call returns 0.
        status = WlanHostedNetworkForceStop(*(void**)((byte*)self + 8), failReason, null);
        if (status != 0u)
        {
            result = -1;
        }
        else
        {
            *(sbyte*)((byte*)self + 4) = 0;
            result = 0;
        }
        return result;
    }

    internal static int WifiHostedNetworkStartUsing(WIFIMAIN* self)
    {
        int result;
        uint status;
        _WLAN_HOSTED_NETWORK_REASON* failReason = null;
        status = 0u;
        // The start and stop "using" calls track the in-use flag at offset 5, separate from the
        // force flag at offset 4.
        status = WlanHostedNetworkStartUsing(*(void**)((byte*)self + 8), failReason, null);
        if (status != 0u)
        {
            result = -1;
        }
        else
        {
            *(sbyte*)((byte*)self + 5) = 1;
            result = 0;
        }
        return result;
    }

    internal static int WifiHostedNetworkStopUsing(WIFIMAIN* self)
    {
        int result;
        uint status;
        _WLAN_HOSTED_NETWORK_REASON* failReason = null;
        status = 0u;
        // On failure the in-use byte keeps its old value, so WifiIsInUse still reports what the
        // last successful call set.
        status = WlanHostedNetworkStopUsing(*(void**)((byte*)self + 8), failReason, null);
        if (status != 0u)
        {
            result = -1;
        }
        else
        {
            *(sbyte*)((byte*)self + 5) = 0;
            result = 0;
        }
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool WifiIsInUse(WIFIMAIN* self)
    {
        // Both flags are read straight from the cached bytes, not from the network.
        bool result = (*((byte*)self + 5) != 0);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool WifiIsForceStarted(WIFIMAIN* self)
    {
        bool result = (*((byte*)self + 4) != 0);
        return result;
    }

    internal static uint UIntMax()
    {
        // unchecked wraps -1 to 4294967295, the largest uint.
        uint result = unchecked((uint)-1);
        return result;
    }

    internal static uint TimeoutMax()
    {
        uint result = UIntMax();
        return result;
    }

    /// <summary>
    /// The inter-byte timeout comes from TimeoutMax, which is 0xFFFFFFFF. Reads and writes both get
    /// `timeout` as their constant, with both multipliers at 0.
    /// </summary>
    internal static Timeout* ConstructSimpleTimeout(Timeout* self, uint timeout)
    {
        ConstructTimeout(self, TimeoutMax(), timeout, 0u, timeout, 0u);
        Timeout* result = self;
        return result;
    }

    internal static YHSerial* ConstructYHSerial(YHSerial* self)
    {
        *(int*)self = 0;
        return self;
    }

    internal static void DestroyYHSerial(YHSerial* self)
    {
        // Everything DestroyYHSerial does is left to epj.
        epj(self);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool YHSerialIsOpen(YHSerial* self)
    {
        int flag;
        if (*(int*)self != 0)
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

    internal static void epm(YHSerial* self, [MarshalAs(UnmanagedType.U1)] bool v)
    {
        // The boolean is passed to eia with the first word as its first argument, and only while
        // that word is nonzero. epn does the same with ehz.
        if (*(int*)self != 0)
        {
            eia(*(int*)self, v);
        }
    }

    internal static void epn(YHSerial* self, [MarshalAs(UnmanagedType.U1)] bool v)
    {
        if (*(int*)self != 0)
        {
            ehz(*(int*)self, v);
        }
    }

    internal static da* emu(da* self, char* _Ptr)
    {
        // Hands _Ptr to djl and returns what djl returns.
        da* result = djl(self, _Ptr);
        return result;
    }

    internal static cl* AssignString(cl* self, sbyte* _Ptr)
    {
        // Forwards the narrow C string to StringAssign and returns its result.
        cl* result = StringAssign(self, _Ptr);
        return result;
    }

    /// <summary>
    /// Replaces every occurrence of needle with s. The search resumes just past the last
    /// replacement, so a needle inside s is not replaced again.
    /// </summary>
    internal static ext_string* ExtStringReplaceAll(ext_string* self, cl* needle, cl* s)
    {
        uint found;
        uint start = 0u;
        while (true)
        {
            found = StringFind((cl*)self, needle, start);
            if (found == StringNpos)
            {
                break;
            }
            // Each match is replaced in place through StringReplace, using the needle's length as
            // the range.
            StringReplace((cl*)self, found, StringSize(needle), s);
            // For example, "aaa" with needle "a" and s "ba" gives "baaa", then "babaa", then
            // "bababa", and the search ends at start 6 with StringNpos.
            start = found + StringSize(s);
        }
        ext_string* result = self;
        return result;
    }

    internal static void ExtStringVectorClear(cu* self)
    {
        // dsb runs first, then dsd over the range from Myfirst to Mylast. Resetting Mylast to
        // Myfirst empties the vector, and Myend is left where it was.
        dsb((el*)self);
        dsd(self, *(int*)ExtStringVectorMyfirst((el*)self), *(int*)ExtStringVectorMylast((el*)self));
        *(int*)ExtStringVectorMylast((el*)self) = *(int*)ExtStringVectorMyfirst((el*)self);
    }

    /// <summary>
    /// The value may be an element of this same container. Its index is taken before ExtStringVectorReserve can grow
    /// the storage, and the element is read again from the new base afterwards. Elements are 24
    /// bytes each.
    /// </summary>
    internal static void jaq(cu* self, ext_string* _Val)
    {
        if (ExtStringVectorContains(self, eqd(_Val)))
        {
            // Dividing the byte offset by the 24-byte element size gives the index. An element 48
            // bytes past Myfirst is index 2.
            uint index = (uint)(((nint)eqd(_Val) - *(int*)ExtStringVectorMyfirst((el*)self)) / 24);
            // Mylast equal to Myend means no free slot remains, so ExtStringVectorReserve is
            // called before construction.
            if (*(int*)ExtStringVectorMylast((el*)self) == *(int*)ExtStringVectorMyend((el*)self))
            {
                ExtStringVectorReserve(self, 1u);
            }
            OrphanExtStringRange(self, *(int*)ExtStringVectorMylast((el*)self), *(int*)ExtStringVectorMylast((el*)self));
            // The new element is built at Mylast from the element at the recomputed index, through
            // eqe. Mylast is then advanced by one element.
            eqe(ExtStringVectorAllocator((el*)self), (ext_string*)(*(int*)ExtStringVectorMylast((el*)self)), (ext_string*)(*(int*)ExtStringVectorMyfirst((el*)self) + (int)(index * 24u)));
            *(int*)ExtStringVectorMylast((el*)self) = *(int*)ExtStringVectorMylast((el*)self) + 24;
        }
        else
        {
            if (*(int*)ExtStringVectorMylast((el*)self) == *(int*)ExtStringVectorMyend((el*)self))
            {
                ExtStringVectorReserve(self, 1u);
            }
            OrphanExtStringRange(self, *(int*)ExtStringVectorMylast((el*)self), *(int*)ExtStringVectorMylast((el*)self));
            // A value from outside the container is passed through eqf and constructed at Mylast.
            eqf(ExtStringVectorAllocator((el*)self), (ext_string*)(*(int*)ExtStringVectorMylast((el*)self)), _Val);
            *(int*)ExtStringVectorMylast((el*)self) = *(int*)ExtStringVectorMylast((el*)self) + 24;
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ExtStringVectorEmpty(cu* self)
    {
        int flag;
        // The vector is empty when Myfirst equals Mylast, whatever the reserved space.
        if (*(int*)ExtStringVectorMyfirstConst((el*)self) == *(int*)ExtStringVectorMylastConst((el*)self))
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

    internal static cu* ExtStringVectorAssign(cu* self, cu* _Right)
    {
        // Self-assignment returns at once. Without this check, ExtStringVectorTidy would clear the
        // source before the move.
        if ((nint)self != (nint)_Right)
        {
            ExtStringVectorTidy(self);
            // eqg returns false for every pair, because eqn ends in eqp, which always returns
            // true.
            if (eqg(ExtStringVectorAllocator((el*)self), ExtStringVectorAllocator((el*)_Right)))
            {
                eqb((el*)self, ExtStringVectorAllocator((el*)_Right));
            }
            ExtStringVectorMoveFrom(self, dtg(_Right));
        }
        cu* result = self;
        return result;
    }

    internal static int StringCompare(cl* self, sbyte* _Ptr)
    {
        // Compares the whole string, from 0 for the length read through did, with dgf(_Ptr)
        // characters of _Ptr.
        int result = StringCompare(self, 0u, (uint)(*(int*)did((ex*)self)), _Ptr, dgf(_Ptr));
        return result;
    }

    internal static uint StringFindLastOf(cl* self, sbyte* _Ptr, uint _Off)
    {
        // The count of characters to match comes from dgf(_Ptr).
        uint result = StringFindLastOf(self, _Ptr, _Off, dgf(_Ptr));
        return result;
    }

    internal static cl* StringReplace(cl* self, uint _Off, uint _N0, cl* _Right)
    {
        // Passes _Roff 0 and _Count StringNpos so that the callee takes all of _Right.
        cl* result = StringReplace(self, _Off, _N0, _Right, 0u, StringNpos);
        return result;
    }

    internal static void eqb(el* self, em* _Al)
    {
        // eqh goes through its tagged overload to eqo, which returns its first argument unchanged.
        eqh(ExtStringVectorAllocator(self), _Al);
    }

    internal static void ExtStringVectorMoveFrom(cu* self, cu* _Right)
    {
        ax tag = new ax();
        ExtStringVectorMoveFrom(self, dtg(_Right), tag);
    }

    /// <summary>
    /// Searches backward. It starts at _Off, or at the last character when _Off is past the end,
    /// and returns the first position where dgh finds the current character within _Ptr/_Count. It
    /// returns StringNpos when either side is empty or nothing matches.
    /// </summary>
    internal static uint StringFindLastOf(cl* self, sbyte* _Ptr, uint _Off, uint _Count)
    {
        uint result = StringNpos;
        // For example, size 5 with _Off StringNpos starts at index 4. The loop stops after
        // checking index 0.
        if (0u < _Count && 0u < (uint)(*(int*)did((ex*)self)))
        {
            uint start;
            if (_Off < (uint)(*(int*)did((ex*)self)))
            {
                start = _Off;
            }
            else
            {
                start = (uint)(*(int*)did((ex*)self) - 1);
            }
            sbyte* current = (sbyte*)(dih((ex*)self) + (int)start);
            while (true)
            {
                if (dgh(_Ptr, _Count, current) != null)
                {
                    // The byte distance from dih gives the index, because the elements are sbyte.
                    result = (uint)((nint)current - (nint)dih((ex*)self));
                    break;
                }
                if ((nint)current == (nint)dih((ex*)self))
                {
                    break;
                }
                current--;
            }
        }
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool StringDiffersFromCString(cl* _Left, sbyte* _Right)
    {
        int flag;
        // True exactly when StringEqualsCString is false.
        if (!StringEqualsCString(_Left, _Right))
        {
            flag = 1;
        }
        else
        {
            flag = 0;
        }
        bool result = (flag != 0);
        return result;
    }

    internal static ext_string* eqd(ext_string* _Val)
    {
        ext_string* result;
        bi tag = new bi();
        // eqi returns _Val unchanged, so the address checked by ExtStringVectorContains is _Val
        // itself.
        result = eqi(_Val, tag);
        return result;
    }

    internal static void eqe(em* self, ext_string* _Ptr, ext_string* f)
    {
        // eqe and eqf both pass _Ptr and f down unchanged, through eqj/eqk to eqq, or through
        // eql/eqm to eqr.
        eqk((eo*)self, _Ptr, eqj(f));
    }

    internal static void eqf(em* self, ext_string* _Ptr, ext_string* f)
    {
        eqm((eo*)self, _Ptr, eql(f));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool eqg(em* _Left, em* _Right)
    {
        int flag;
        if (!eqn(_Left, _Right))
        {
            flag = 1;
        }
        else
        {
            flag = 0;
        }
        bool result = (flag != 0);
        return result;
    }

    internal static void eqh(em* _Left, em* _Right)
    {
        ax tag = new ax();
        eqh(_Left, _Right, tag);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool StringEqualsCString(cl* _Left, sbyte* _Right)
    {
        int flag;
        // Equality means StringCompare returns exactly 0.
        if (StringCompare(_Left, _Right) == 0)
        {
            flag = 1;
        }
        else
        {
            flag = 0;
        }
        bool result = (flag != 0);
        return result;
    }

    internal static ext_string* eqi(ext_string* _Val, bi tag)
    {
        ext_string* result = _Val;
        return result;
    }

    internal static ext_string* eqj(ext_string* _Arg)
    {
        ext_string* result = _Arg;
        return result;
    }

    internal static void eqk(eo* _Al, ext_string* _Ptr, ext_string* f)
    {
        eqq(_Al, _Ptr, eqj(f));
    }

    internal static ext_string* eql(ext_string* _Arg)
    {
        ext_string* result = _Arg;
        return result;
    }

    internal static void eqm(eo* _Al, ext_string* _Ptr, ext_string* f)
    {
        eqr(_Al, _Ptr, eql(f));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool eqn(em* _Left, em* _Right)
    {
        bool result = eqp((eo*)_Left, (eo*)_Right);
        return result;
    }

    internal static void eqh(em* _Left, em* _Right, ax tag)
    {
        eqo(_Left, dtf(_Right));
    }

    internal static em* eqo(em* self, em* _Right)
    {
        em* result = self;
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool eqp(eo* left, eo* right)
    {
        bool result = true;
        return result;
    }

    internal static void str_normalize_init()
    {
        // The flag is set before the tables are built, so any later call, including one made
        // during setup, returns at once.
        if (_initialized)
        {
            return;
        }
        _initialized = true;
        // Each table is filled by its own init function, in this fixed order.
        _tns = _initTns();
        _gbk2utf16_2 = _initGbk2utf16_2();
        _gbk2utf16_3 = _initGbk2utf16_3();
        _trad2simp_gbk = _initTrad2Simp_gbk();
        _trad2simp_utf16 = _initTrad2Simp_utf16();
        _plain_gbk = _initPlain_gbk();
        _plain_utf16 = _initPlain_utf16();
        _upper2lower = _initUpper2Lower();
        _lower2upper = _initLower2Upper();
        _plain = _initPlain();
        _gbk2utf16 = _initGbk2Utf16();
        _utf162gbk = _initUtf162Gbk();
    }
}
