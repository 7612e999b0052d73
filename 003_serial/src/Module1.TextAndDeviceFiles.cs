/*
 * Converts and normalizes byte strings between GBK and UTF-8, decodes hex text, copies fields into
 * fixed-size byte buffers, searches a string-keyed binary tree through raw node offsets, and reads
 * from three file-like sources. The text routines pick their case and character tables from an
 * option bit mask, then stream the input once with separate read and write indexes. The two
 * encoding converters call str_normalize_init before any table is read. The tree helpers are
 * chains of casts over one layout: the container holds its head node pointer at offset 0 and its
 * element count at offset 4, and each node holds links at 0, 4 and 8, a nil flag at 13 and its key
 * at 16. Each DeviceManager setter writes one field between dly and dlz on the YHLocker at offset
 * 508, and each file-like type keeps its handle, length and position at fixed byte offsets.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Rewrites a NUL-terminated UTF-8 string in place. Option bit 1 selects _upper2lower for
    /// ASCII, otherwise bit 2 selects _lower2upper, otherwise _plain; bit 8 selects
    /// _trad2simp_utf16 for three-byte characters; bit 4 folds full-width forms to ASCII. The write
    /// index i never passes the read index j, because each step writes no more bytes than it reads,
    /// which is what makes working in place sound.
    /// </summary>
    internal unsafe static void str_normalize_utf8(sbyte* text, uint options)
    {
        uint i, j;
        ushort s;
        sbyte* from;
        ushort* utable;

        from = ((options & 1) != 0) ? _upper2lower : ((options & 2) != 0 ? _lower2upper : _plain);
        utable = ((options & 8) != 0) ? _trad2simp_utf16 : _plain_utf16;
        j = 0;
        i = 0;
        while (text[j] != 0)
        {
            // Bit 7 clear means a value of 0..127, which indexes the case table directly.
            if ((text[j] & 128) == 0)
            {
                text[i] = from[text[j]];
                i += 1;
                j += 1;
            }
            else if ((text[j] & 240) == 224 && (text[j + 1] & 192) == 128 && (text[j + 2] & 192) == 128)
            {
                // Lead byte 1110xxxx and two 10xxxxxx bytes are decoded to a 16-bit code point;
                // the checks stop at the terminator because 0 never matches 10xxxxxx.
                s = (ushort)(((text[j] & 15) << 12) | ((text[j + 1] & 63) << 6) | (text[j + 2] & 63));
                if ((options & 4) != 0)
                {
                    // With bit 4 set, code point 12289 becomes a space, and 65281..65375 map down
                    // by keeping the low byte and adding 32; e.g. 65313 has low byte 33 and
                    // becomes 65, 'A'.
                    if (s == 12289)
                    {
                        s = 32;
                    }
                    else if (s > 65280 && s < 65376)
                    {
                        s = (ushort)((s & 255) + 32);
                    }
                }
                // A folded value below 128 is emitted as one byte through the case table,
                // shrinking three bytes to one; anything else goes through utable and is
                // re-encoded as three bytes.
                if (s < 128)
                {
                    s = (ushort)from[s];
                    text[i] = (sbyte)s;
                    i += 1;
                }
                else
                {
                    s = utable[s];
                    text[i] = (sbyte)(((s & 61440) >> 12) | 224);
                    i += 1;
                    text[i] = (sbyte)(((s & 4032) >> 6) | 128);
                    i += 1;
                    text[i] = (sbyte)((s & 63) | 128);
                    i += 1;
                }
                j += 3;
            }
            else if ((text[j] & 224) == 192 && (text[j + 1] & 192) == 128)
            {
                // Two-byte sequences pass through unchanged, with no table applied.
                text[i] = text[j];
                i += 1;
                j += 1;
                text[i] = text[j];
                i += 1;
                j += 1;
            }
            else
            {
                // Four-byte leads, stray continuation bytes and leads whose continuation check
                // failed are copied one byte at a time.
                text[i] = text[j];
                i += 1;
                j += 1;
            }
        }
        // Terminates the possibly shorter result; bytes after the terminator are left as they
        // were.
        text[i] = 0;
    }
    /// <summary>
    /// Rewrites a NUL-terminated GBK string in place; here i is the read index and j the write
    /// index. A byte with bit 7 set is a lead byte: it is not written at once but sets cont, and
    /// the next byte is handled as its pair. The options choose the same case tables as the UTF-8
    /// variant, and _trad2simp_gbk or _plain_gbk for pairs.
    /// </summary>
    internal unsafe static void str_normalize_gbk(sbyte* text, uint options)
    {
        uint i, j, cont;
        ushort o;
        sbyte* from;
        ushort* utable;

        from = ((options & 1) != 0) ? _upper2lower : ((options & 2) != 0 ? _lower2upper : _plain);
        utable = ((options & 8) != 0) ? _trad2simp_gbk : _plain_gbk;
        i = 0;
        j = 0;
        cont = 0;
        while (text[i] != 0)
        {
            // With bit 4, two kinds of pair fold to one ASCII byte: 161,161 turns its second byte
            // into a space, and 163 followed by a byte above 160 clears that byte's bit 7, e.g.
            // 163,193 gives 65. Clearing cont sends the byte down the single-byte branch below, so
            // the lead is dropped and the new byte goes through the case table.
            if (cont != 0 && (options & 4) != 0)
            {
                if ((byte)text[i - 1] == 161 && (byte)text[i] == 161)
                {
                    cont = 0;
                    text[i] = 32;
                }
                else if ((byte)text[i - 1] == 163 && text[i] < 0 && (byte)text[i] > 160)
                {
                    cont = 0;
                    text[i] = (sbyte)(text[i] & ~128);
                }
            }

            if (cont != 0)
            {
                cont = 0;
                // The pair index clears bit 15, which every lead byte sets, so the table is
                // indexed by 0..32767. The looked-up value is written low byte first.
                o = utable[(((byte)text[i - 1] << 8) | (byte)text[i]) & ~32768];
                text[j] = (sbyte)(o & 255);
                j += 1;
                text[j] = (sbyte)(o >> 8);
                j += 1;
            }
            else if (text[i] < 0)
            {
                cont = 1;
            }
            else
            {
                text[j] = from[text[i]];
                j += 1;
            }
            i += 1;
        }
        // A lead byte at the very end has no partner and is copied unchanged.
        if (cont != 0)
        {
            text[j] = text[i - 1];
            j += 1;
        }
        text[j] = 0;
    }
    /// <summary>
    /// Converts from_len bytes of GBK into UTF-8 in the caller's buffer *to, adds a terminator and
    /// stores the byte count without it in *to_len. Returns -1 when from_len is 0 or from, to or
    /// *to is null, else 0. ASCII bytes map one to one and a pair can become three bytes, so *to
    /// needs room for one and a half times from_len plus one.
    /// </summary>
    internal unsafe static int gbk_to_utf8(sbyte* from, uint from_len, sbyte** to, uint* to_len)
    {
        uint i, j, hz;
        ushort c;
        sbyte* tos;

        // Loads the conversion tables before _gbk2utf16 is read.
        str_normalize_init();

        tos = (to != null) ? *to : null;
        if (from_len == 0 || from == null || to == null || tos == null)
        {
            return -1;
        }
        hz = 0;
        j = 0;
        for (i = 0; i < from_len; i++)
        {
            if (hz != 0)
            {
                hz = 0;
                // Same pair index as str_normalize_gbk, lead and trail combined with bit 15
                // cleared. A table entry of 0 drops the pair from the output.
                c = _gbk2utf16[(((byte)from[i - 1] << 8) | (byte)from[i]) & ~32768];
                if (c != 0)
                {
                    // Values from 2048 take three UTF-8 bytes, from 128 two, and below 128 one;
                    // e.g. 233 becomes 192|3 and 128|41, bytes 195 and 169.
                    if (c >= 2048)
                    {
                        tos[j] = (sbyte)((c >> 12) | 224);
                        j += 1;
                        tos[j] = (sbyte)((c >> 6 & 63) | 128);
                        j += 1;
                        tos[j] = (sbyte)((c & 63) | 128);
                        j += 1;
                    }
                    else if (c >= 128)
                    {
                        tos[j] = (sbyte)((c >> 6) | 192);
                        j += 1;
                        tos[j] = (sbyte)((c & 63) | 128);
                        j += 1;
                    }
                    else
                    {
                        tos[j] = (sbyte)c;
                        j += 1;
                    }
                }
            }
            else if (from[i] < 0)
            {
                // The lead byte waits for its trail byte, so a lead in the last position produces
                // nothing.
                hz = 1;
            }
            else
            {
                tos[j] = from[i];
                j += 1;
            }
        }
        tos[j] = 0;
        *to_len = j;
        return 0;
    }
    /// <summary>
    /// Converts from_len bytes of UTF-8 into GBK in *to, with the same argument checks, return
    /// values and terminator as gbk_to_utf8. No sequence yields more bytes than it consumes, so
    /// from_len plus one bytes of output room suffice.
    /// </summary>
    internal unsafe static int utf8_to_gbk(sbyte* from, uint from_len, sbyte** to, uint* to_len)
    {
        uint i, j;
        ushort c;
        sbyte* tos;

        str_normalize_init();
        tos = (to != null) ? *to : null;
        if (from_len == 0 || from == null || to == null || tos == null)
        {
            return -1;
        }
        i = j = 0;
        while (i < from_len)
        {
            if ((byte)from[i] < 128)
            {
                tos[j] = from[i];
                j += 1;
                i += 1;
            }
            else if ((byte)from[i] < 194)
            {
                // Bytes 128..193 are continuation bytes or leads of overlong two-byte forms; each
                // is skipped on its own.
                i += 1;
            }
            else if ((byte)from[i] < 224)
            {
                // A two-byte lead needs one more input byte, otherwise the loop ends and the lead
                // is dropped. E.g. 195,169 decodes to (3 << 6) | 41 = 233.
                if (i >= from_len - 1)
                {
                    break;
                }
                c = _utf162gbk[((from[i] & 31) << 6) | (from[i + 1] & 63)];
                // A table entry of 0 drops the character; found values are written high byte
                // first, the opposite order to str_normalize_gbk.
                if (c != 0)
                {
                    tos[j] = (sbyte)(c >> 8);
                    j += 1;
                    tos[j] = (sbyte)(c & 255);
                    j += 1;
                }
                i += 2;
            }
            else if ((byte)from[i] < 240)
            {
                // A three-byte lead needs two more input bytes, otherwise conversion stops here.
                if (i + 2 >= from_len)
                {
                    break;
                }
                c = _utf162gbk[((from[i] & 15) << 12) | ((from[i + 1] & 63) << 6) | (from[i + 2] & 63)];
                if (c != 0)
                {
                    tos[j] = (sbyte)(c >> 8);
                    j += 1;
                    tos[j] = (sbyte)(c & 255);
                    j += 1;
                }
                i += 3;
            }
            else
            {
                // Leads from 240 start four-byte sequences, which the 16-bit table cannot index,
                // so all four bytes are skipped.
                i += 4;
            }
        }
        tos[j] = 0;
        *to_len = j;
        return 0;
    }
    /// <summary>
    /// ConstructPath and DestroyPath do no work; the first hands back its argument.
    /// </summary>
    internal unsafe static Path* ConstructPath(Path* c)
    {
        return c;
    }
    internal unsafe static void DestroyPath(Path* c)
    {
    }
    /// <summary>
    /// Tests existence with access mode 0 and, only when that returns -1, calls
    /// SHCreateDirectoryExA, which also creates missing parent directories. Its result is not
    /// checked.
    /// </summary>
    internal unsafe static void CreateDirectoryIfMissing(std.ext_string* filepath)
    {
        int flag = 0;
        flag = access(dms((std.cl*)filepath), 0);
        if (flag == -1)
        {
            SHCreateDirectoryExA(0, dms((std.cl*)filepath), 0);
        }
    }
    /// <summary>
    /// Searches pthis backwards for the _Count bytes at _Ptr, starting no later than _Off, and
    /// returns the offset of the last match or StringNpos. The length is read through did and the
    /// data through dih. With _Count 0 the result is _Off clamped to the length; with _Count above
    /// the length there is no match.
    /// </summary>
    internal unsafe static uint StringReverseFind(std.cl* pthis, sbyte* _Ptr, uint _Off, uint _Count)
    {
        sbyte* _Scan;
        sbyte* _Myptr;
        uint ret, _Scan_off, _Mysize;

        _Mysize = *(uint*)did((std.ex*)pthis);
        if (0 == _Count)
        {
            ret = ((_Off < _Mysize) ? _Off : _Mysize);
            return ret;
        }
        else if (_Count <= _Mysize) // room for match, look for it
        {
            // last possible position is Size() - _Count
            _Scan_off = ((_Off < _Mysize - _Count) ? _Off : _Mysize - _Count);
            // E.g. length 10, _Count 3 and _Off 20 start the scan at offset 7, the last place
            // three bytes fit.
            _Myptr = (sbyte*)dih((std.ex*)pthis);
            // The scan steps back one byte at a time and stops after testing offset 0; a position
            // matches only when dwj is true and dge returns 0 over _Count bytes.
            for (_Scan = _Myptr + _Scan_off; ; --_Scan)
            {
                // compare _Count elements, stepping back once
                if (dwj(_Scan, _Ptr) && dge(_Scan, _Ptr, _Count) == 0)
                {
                    return (uint)(_Scan - _Myptr);
                }
                else if (_Scan == _Myptr)
                {
                    break;
                }
            }
        }
        return StringNpos; // npos if no match
    }
    /// <summary>
    /// Decodes an even-length hex string into buffer and returns the bytes written. It returns 0
    /// when dze is true for hex, when the length is odd, or when the result would exceed size, so 0
    /// means both nothing decoded and rejected.
    /// </summary>
    internal unsafe static int hex_2_bytes(std.ext_string* hex, byte* buffer, int size)
    {
        int i;
        int len, ret;
        sbyte* input;
        byte left, right;

        if (dze((std.cl*)hex))
        {
            return 0;
        }
        len = (int)dhu((std.cl*)hex);
        if (len % 2 != 0)
        {
            return 0;
        }
        ret = len / 2;
        if (ret > size)
        {
            return 0;
        }
        input = dms((std.cl*)hex);
        right = left = 0;
        for (i = 0; i < len; i += 2)
        {
            // The first character of each pair is the high nibble, held in right; letters are
            // uppercased and mapped by subtracting 'A' and adding 10, digits by subtracting '0'.
            // E.g. "1f" gives 1 and 15, byte 31.
            right = (byte)toupper(input[i + 0]);
            left = (byte)toupper(input[i + 1]);
            right = (right > '9') ? (byte)(right - 'A' + 10) : (byte)(right - '0');
            left = (left > '9') ? (byte)(left - 'A' + 10) : (byte)(left - '0');
            buffer[i / 2] = (byte)((right << 4) | left);
        }
        return ret;
    }
    /// <summary>
    /// Decodes exactly two hex characters the same way; any other length, or dze true, returns 0,
    /// indistinguishable from decoding "00".
    /// </summary>
    internal unsafe static byte hex_2_byte(std.ext_string* hex)
    {
        byte right, left;
        sbyte* input;
        byte ret;

        if (dze((std.cl*)hex) || dhu((std.cl*)hex) != 2)
        {
            return 0;
        }
        input = dms((std.cl*)hex);
        right = (byte)toupper(input[0]);
        left = (byte)toupper(input[1]);
        right = (right > '9') ? (byte)(right - 'A' + 10) : (byte)(right - '0');
        left = (left > '9') ? (byte)(left - 'A' + 10) : (byte)(left - '0');
        ret = (byte)((right << 4) | left);
        return ret;
    }
    /// <summary>
    /// Copies sz_chars bytes into buffer at offset when they fit in size. size - sz_chars mixes
    /// uint and int, so C# evaluates it as a long without wrapping: with size 16 and sz_chars 4
    /// offsets 0..12 pass, and if sz_chars exceeds size every offset fails. Rejected calls return
    /// silently.
    /// </summary>
    internal unsafe static void put_chars(byte* buffer, uint size, uint offset, byte* chars, int sz_chars)
    {
        if (buffer == null || size <= 0 || offset > size - sz_chars)
        {
            return;
        }

        memcpy(buffer + offset, chars, (uint)sz_chars);
    }
    /// <summary>
    /// Writes a field of exactly sz bytes at offset: a string shorter than sz is copied and
    /// zero-padded, e.g. length 5 and sz 8 gives 5 bytes plus 3 zeros; a longer one is cut to sz
    /// bytes with no terminator. The length comes from dhu and the data from dms.
    /// </summary>
    internal unsafe static void put_string(byte* buffer, uint size, uint offset, std.ext_string* s, int sz)
    {
        if (buffer == null || size <= 0 || offset > size - sz)
        {
            return;
        }

        if (Module1.dhu((std.cl*)s) < sz)
        {
            memcpy(buffer + offset, Module1.dms((std.cl*)s), Module1.dhu((std.cl*)s));
            memset(buffer + offset + Module1.dhu((std.cl*)s), 0, (uint)((int)(dhu((std.cl*)s)) < sz ? sz - (int)(dhu((std.cl*)s)) : 0));
            return;
        }

        memcpy(buffer + offset, Module1.dms((std.cl*)s), (uint)sz);
    }
    /// <summary>
    /// Mirror of put_chars with the same bounds rule, copying sz_chars bytes out of buffer into
    /// chars.
    /// </summary>
    internal unsafe static void get_chars(byte* buffer, uint size, uint offset, byte* chars, int sz_chars)
    {
        if (buffer == null || size <= 0 || offset > size - sz_chars)
        {
            return;
        }

        memcpy(chars, buffer + offset, (uint)sz_chars);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool StringSetIteratorsDiffer(std.tx* c, std.tx* _Right)
    {
        return !StringSetIteratorsEqual(c, _Right);
    }
    /// <summary>
    /// Returns the key pointer of the iterator's node: erf takes the node from the iterator's first
    /// word and ert adds 16, while erc, erx and esm hand the pointer back unchanged.
    /// </summary>
    internal unsafe static std.ty* eqy(std.tx* c)
    {
        std.ty* ret = erc(erf(c));
        return ret;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool StringSetEmpty(std.ua* c)
    {
        return StringSetSize(c) == 0;
    }
    /// <summary>
    /// Builds the end iterator in __unnamed001 from the head node, the same node
    /// StringSetLowerBoundNode returns when no key qualifies; the caller provides the iterator
    /// storage and gets that pointer back.
    /// </summary>
    internal unsafe static std.tx* StringSetEnd(std.ua* c, std.tx* __unnamed001)
    {
        std.ud** _Headlink = erh((std.uf*)c);
        erg(__unnamed001, *_Headlink, eri((std.uf*)c));
        std.tx* _Right = __unnamed001;
        return _Right;
    }
    internal unsafe static std.ty* erc(std.ty* _Val)
    {
        std.ty* _Keyval = erx(_Val);
        return _Keyval;
    }
    internal unsafe static std.ud* erd(std.uc* c)
    {
        std.ud* ret = *(std.ud**)c;
        return ret;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool StringSetIteratorsEqual(std.tx* c, std.tx* _Right)
    {
        // Iterators compare equal exactly when their first words, the node pointers, are equal.
        std.ud* _Ptr1 = *(std.ud**)c;
        std.ud* _Ptr2 = *(std.ud**)_Right;
        return _Ptr1 == _Ptr2;
    }
    internal unsafe static std.ty* erf(std.tx* c)
    {
        std.ty* ret = ert(*(std.ud**)c);
        return ret;
    }
    /// <summary>
    /// ero stores the node pointer in the iterator's first word and then registers the iterator
    /// with the container through IteratorAdopt.
    /// </summary>
    internal unsafe static std.tx* erg(std.tx* c, std.ud* _Pnode, std.ue* _Plist)
    {
        ero((std.uc*)c, _Pnode, _Plist);
        return c;
    }
    internal unsafe static std.ud** erh(std.uf* c)
    {
        // eri, erp and ers only reinterpret the container address, so the head link is the
        // container's first word.
        std.ud** ret = (std.ud**)eri(c);
        return ret;
    }
    internal unsafe static std.ue* eri(std.uf* c)
    {
        std.ue* _getPtr_114958_14_ = ers(erp((std.uh*)c));
        return _getPtr_114958_14_;
    }
    internal unsafe static std.ug* erj(std.uf* c)
    {
        // The comparator object is the container's own address; ern ignores it anyway.
        std.ug* _getPtr_17648_52_ = erq((std.uh*)c);
        return _getPtr_17648_52_;
    }
    internal unsafe static std.ext_string* erk(std.ua* c, std.ud* _Pnode)
    {
        std.ty* _getPtr_11463_16_ = erv(_Pnode);
        std.ext_string* ret = erw(c, _getPtr_11463_16_);
        return ret;
    }
    /// <summary>
    /// Fills __unnamed001 with an iterator to the first element whose key is not less than _Keyval,
    /// or to the head node when none is.
    /// </summary>
    internal unsafe static std.tx* StringSetLowerBound(std.ua* c, std.tx* __unnamed001, std.ext_string* _Keyval)
    {
        std.ud* _getPtr_1455_20_ = StringSetLowerBoundNode(c, _Keyval);
        std.ue* _getPtr_114958_14_ = eri((std.uf*)c);
        erg(__unnamed001, _getPtr_1455_20_, _getPtr_114958_14_);
        std.tx* _Right = __unnamed001;
        return _Right;
    }
    internal unsafe static uint StringSetSize(std.ua* c)
    {
        // eru reads the uint at offset 4 of the container, which is the element count.
        uint* _getPtr_17659_21_ = eru((std.uf*)c);
        return *_getPtr_17659_21_;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ern(std.ug* c, std.ext_string* _Left, std.ext_string* _Right)
    {
        // Orders strings by StringCompare returning below 0.
        return StringLess((std.cl*)_Left, (std.cl*)_Right);
    }
    internal unsafe static std.uc* ero(std.uc* pthis, std.ud* _Pnode, std.ue* _Plist)
    {
        *(std.ud**)pthis = _Pnode;
        IteratorAdopt((std._Iterator_base0*)pthis, (void*)_Plist);
        return pthis;
    }

    internal unsafe static std.ui* erp(std.uh* c)
    {
        std.ui* ret = (std.ui*)c;
        return ret;
    }
    internal unsafe static std.ug* erq(std.uh* c)
    {
        std.ug* ret = (std.ug*)c;
        return ret;
    }
    internal unsafe static std.ue* ers(std.ui* c)
    {
        std.ue* ret = (std.ue*)c;
        return ret;
    }
    internal unsafe static std.ty* ert(std.ud* _Pnode)
    {
        // A node's key starts 16 bytes into the node.
        std.ty* _Keyval = (std.ty*)((byte*)_Pnode + 16);
        return _Keyval;
    }
    internal unsafe static uint* eru(std.uf* c)
    {
        std.ue* _getPtr_114958_14_ = eri(c);
        uint* _getPtr_17665_21_ = (uint*)((byte*)_getPtr_114958_14_ + 4);
        return _getPtr_17665_21_;
    }
    internal unsafe static std.ty* erv(std.ud* _Pnode)
    {
        std.ty* ret = ert(_Pnode);
        return ret;
    }
    internal unsafe static std.ext_string* erw(std.ua* c, std.ty* _Val)
    {
        std.ext_string* ret = esa(_Val);
        return ret;
    }
    internal unsafe static std.ty* erx(std.ty* _Val)
    {
        std.ty* _Keyval;
        _Keyval = esm(_Val, default);
        return _Keyval;
    }
    /// <summary>
    /// Lower-bound descent from the root: a node whose key is less than _Keyval sends the search
    /// right; otherwise it becomes the candidate and the search goes left. Starting the candidate
    /// at the head node makes the head the answer when every key is smaller. E.g. keys "a", "c",
    /// "e" with _Keyval "b" end at "c".
    /// </summary>
    internal unsafe static std.ud* StringSetLowerBoundNode(std.ua* c, std.ext_string* _Keyval)
    {
        std.ud** _Rootlink = StringSetRoot(c);
        std.ud* _Trynode = *_Rootlink;
        std.ud** _Headlink = erh((std.uf*)c);
        std.ud* _Wherenode = *_Headlink;
        // A nonzero byte at offset 13 marks a nil leaf and ends the descent.
        while (*StringSetNodeIsNil(_Trynode) == 0)
        {
            std.ud* _Pnode = _Trynode;
            std.ext_string* _Nodekey = erk(c, _Pnode);
            if (StringSetKeyLess(c, _Nodekey, _Keyval))
            {
                std.ud** _Rightlink = StringSetNodeRight(_Pnode);
                _Trynode = *_Rightlink;
            }
            else
            {
                _Wherenode = _Pnode;
                std.ud** _Leftlink = StringSetNodeLeft(_Pnode);
                _Trynode = *_Leftlink;
            }
        }
        std.ud* ret = _Wherenode;
        return ret;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool StringLess(std.cl* _Left, std.cl* _Right)
    {
        return StringCompare(_Left, _Right) < 0;
    }
    internal unsafe static std.ext_string* esa(std.ty* _Val)
    {
        std.ext_string* _Pa = (std.ext_string*)_Val;
        return _Pa;
    }
    internal unsafe static std.ud** StringSetNodeRight(std.ud* _Pnode)
    {
        std.ud** _getPtr_38143_20_ = esg(_Pnode);
        return _getPtr_38143_20_;
    }
    internal unsafe static std.ud** StringSetNodeLeft(std.ud* _Pnode)
    {
        std.ud** _getPtr_38135_20_ = esh(_Pnode);
        return _getPtr_38135_20_;
    }
    internal unsafe static sbyte* StringSetNodeIsNil(std.ud* _Pnode)
    {
        sbyte* _getPtr_38126_20_ = esi(_Pnode);
        return _getPtr_38126_20_;
    }
    internal unsafe static std.ud** StringSetRoot(std.ua* pthis)
    {
        // The root is the link at offset 4 of the head node.
        std.ud** ret = esj(*erh((std.uf*)pthis));
        return ret;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool StringSetKeyLess(std.ua* c, std.ext_string* _Left, std.ext_string* _Right)
    {
        std.ug* _getPtr_114958_14_ = erj(((std.uf*)c));
        return ern(_getPtr_114958_14_, _Left, _Right);
    }
    internal unsafe static std.ud** esg(std.ud* _Pnode)
    {
        // The right link sits at offset 8 and the left link at offset 0, as esh reads it.
        std.ud** ret = (std.ud**)((byte*)_Pnode + 8);
        return ret;
    }
    internal unsafe static std.ud** esh(std.ud* _Pnode)
    {
        std.ud** ret = (std.ud**)_Pnode;
        return ret;
    }
    internal unsafe static sbyte* esi(std.ud* _Pnode)
    {
        sbyte* ret = (sbyte*)_Pnode + 13;
        return ret;
    }
    internal unsafe static std.ud** esj(std.ud* _Pnode)
    {
        std.ud** ret = esk(_Pnode);
        return ret;
    }
    internal unsafe static std.ud** esk(std.ud* _Pnode)
    {
        std.ud** ret = (std.ud**)((byte*)_Pnode + 4);
        return ret;
    }
    /// <summary>
    /// esl does nothing, and etf, euc and eud below always return 0 without reading their
    /// arguments.
    /// </summary>
    internal static void esl()
    {
    }
    internal unsafe static std.ty* esm(std.ty* _Val, std.bi __unnamed001)
    {
        std.ty* _Keyval = _Val;
        return _Keyval;
    }

    /// <summary>
    /// Each setter writes one DeviceManager field between dly and dlz on the YHLocker at offset
    /// 508. This one copies exactly two bytes from AppProgramId into offsets 0..1, so the source
    /// must hold at least two bytes.
    /// </summary>
    internal unsafe static void SetAppProgramId(DeviceManager* c, byte* AppProgramId)
    {
        dly((YHLocker*)((byte*)c + 508));
        memset(c, 0, 2);
        memcpy(c, AppProgramId, 2);
        dlz((YHLocker*)((byte*)c + 508));
    }
    /// <summary>
    /// Two bytes at offsets 2..3.
    /// </summary>
    internal unsafe static void SetAppVersionId (DeviceManager* c, byte* AppVersionId)
    {
        dly((YHLocker*)((byte*)c + 508));
        memset((byte*)c + 2, 0, 2);
        memcpy((byte*)c + 2, AppVersionId, 2);
        dlz((YHLocker*)((byte*)c + 508));
    }
    /// <summary>
    /// Two bytes at offsets 4..5.
    /// </summary>
    internal unsafe static void SetAppProtocol (DeviceManager* c, byte* AppProtocol)
    {
        dly((YHLocker*)((byte*)c + 508));
        memset((byte*)c + 4, 0, 2);
        memcpy((byte*)c + 4, AppProtocol, 2);
        dlz((YHLocker*)((byte*)c + 508));
    }
    /// <summary>
    /// Six bytes at offsets 304..309, so IdentityBind must hold at least six.
    /// </summary>
    internal unsafe static void SetIdentityBind (DeviceManager* c, byte* IdentityBind)
    {
        dly((YHLocker*)((byte*)c + 508));
        memset((byte*)c + 304, 0, 6);
        memcpy((byte*)c + 304, IdentityBind, 6);
        dlz((YHLocker*)((byte*)c + 508));
    }
    /// <summary>
    /// The bool is stored as one byte at 343; HasBind, IsBIOS and HasStartDiagnose sit at 340, 341
    /// and 342.
    /// </summary>
    internal unsafe static void SetOnBusinessQueryDevice (DeviceManager* c, bool* onBusinessQueryDevice)
    {
        dly((YHLocker*)((byte*)c + 508));
        *((byte*)c + 343) = *(byte*)onBusinessQueryDevice;
        dlz((YHLocker*)((byte*)c + 508));
    }
    /// <summary>
    /// An int at offset 504; the detect, bind and bind-fail counters set below sit at 344, 348 and
    /// 352.
    /// </summary>
    internal unsafe static void SetTryRTC (DeviceManager* c, int* TryRTC)
    {
        dly((YHLocker*)((byte*)c + 508));
        *((int*)((byte*)c + 504)) = *TryRTC;
        dlz((YHLocker*)((byte*)c + 508));
    }
    internal unsafe static int etf(Bootstrap* pthis, Frame* frame, byte* output, int output_size)
    {
        return 0;
    }
    internal unsafe static void SetHasBind (DeviceManager* c, bool* HasBind)
    {
        dly((YHLocker*)((byte*)c + 508));
        *((byte*)c + 340) = *(byte*)HasBind;
        dlz((YHLocker*)((byte*)c + 508));
    }
    internal unsafe static void SetIsBIOS (DeviceManager* c, bool* IsBIOS)
    {
        dly((YHLocker*)((byte*)c + 508));
        *((byte*)c + 341) = *(byte*)IsBIOS;
        dlz((YHLocker*)((byte*)c + 508));
    }
    internal unsafe static void SetTryDetectCount (DeviceManager* c, int* TryDetectCount)
    {
        dly((YHLocker*)((byte*)c + 508));
        *((int*)((byte*)c + 344)) = *TryDetectCount;
        dlz((YHLocker*)((byte*)c + 508));
    }
    internal unsafe static void SetTryBindCount (DeviceManager* c, int* TryBindCount)
    {
        dly((YHLocker*)((byte*)c + 508));
        *((int*)((byte*)c + 348)) = *TryBindCount;
        dlz((YHLocker*)((byte*)c + 508));
    }
    internal unsafe static void SetTryBindFailCount (DeviceManager* c, int* TryBindFailCount)
    {
        dly((YHLocker*)((byte*)c + 508));
        *((int*)((byte*)c + 352)) = *TryBindFailCount;
        dlz((YHLocker*)((byte*)c + 508));
    }
    internal unsafe static Broadcast* ConstructBroadcast(Broadcast* c)
    {
        return c;
    }
    internal unsafe static void DestroyBroadcast(Broadcast* c)
    {
    }
    internal unsafe static int euc (Broadcast* c, Frame* frame, byte* output, int output_size)
    {
        return 0;
    }
    internal unsafe static int eud (Broadcast* c, Frame* frame, byte* output, int output_size)
    {
        return 0;
    }
    internal unsafe static uint StringCapacity(std.cl* pthis)
    {
        // Capacity is the uint 20 bytes into the storage that die returns.
        return *StringMyres((std.ex*)pthis);
    }
    internal unsafe static uint* StringMyres(std.ex* c)
    {
        uint* ret = (uint*)((byte*)die(c) + 20);
        return ret;
    }
    internal unsafe static std.cl* ecz(std.cl* c, uint _Off, std.cl* _Right)
    {
        // Forwards to the five-argument ecz with 0 and uint.MaxValue as its last two arguments.
        std.cl* ret = ecz(c, _Off, _Right, 0, uint.MaxValue);
        return ret;
    }
    internal unsafe static void SetHasStartDiagnose(DeviceManager* c, bool* hasStartDiagnose)
    {
        dly((YHLocker*)((byte*)c + 508));
        *((byte*)c + 342) = *(byte*)hasStartDiagnose;
        dlz((YHLocker*)((byte*)c + 508));
    }
    internal unsafe static Businsess* ConstructBusinsess(Businsess* c)
    {
        return c;
    }
    internal unsafe static void DestroyBusinsess(Businsess* c)
    {
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool FileToDevIsOpen(FileToDev* c)
    {
        // Open state is the flag byte at offset 0, which FileToDevClose clears; the FILE pointer
        // is at 4, the size at 32 and the cached position at 36.
        return *((byte*)c) != 0;
    }
    /// <summary>
    /// Seeks from the start of the file. The cached position at 36 is what FileToDevPosition(c) returns.
    /// </summary>
    internal unsafe static void FileToDevPosition(FileToDev* c, int pos)
    {
        // With no FILE the call does nothing and the cached position keeps its old value.
        if (*((FILE**)((byte*)c + 4)) == null)
            return;
        // Origin 0 seeks from the start; the cached position is updated whatever fseek returns.
        fseek(*((FILE**)((byte*)c + 4)), pos, 0);
        *((int*)((byte*)c + 36)) = pos;
    }
    internal unsafe static int FileToDevPosition(FileToDev* c)
    {
        return *((int*)((byte*)c + 36));
    }
    internal unsafe static int FileToDevSize(FileToDev* c)
    {
        return *((int*)((byte*)c + 32));
    }
    internal unsafe static int FileToDevRead(FileToDev* c, byte* buffer, int sz)
    {
        int ret;
        if (*((FILE**)((byte*)c + 4)) == null || buffer == null || sz <= 0)
        {
            return 0;
        }
        ret = (int)fread(buffer, 1, (uint)sz, *((FILE**)((byte*)c + 4)));
        // Only a positive count advances the cached position; an empty or failed read returns 0
        // and leaves it.
        if (ret > 0)
        {
            *((int*)((byte*)c + 36)) += ret;
            return ret;
        }
        return 0;
    }
    internal unsafe static void FileToDevClose(FileToDev* c)
    {
        *((sbyte*)c)=0;
        // Closes and clears the FILE only if present, so a second call finds nothing to close;
        // flag, size and position are zeroed either way.
        if (*((FILE**)((byte*)c + 4)) != null)
        {
            fclose(*((FILE**)((byte*)c + 4)));
            *((FILE**)((byte*)c + 4)) = null;
        }
        *((int*)((byte*)c + 36)) = 0;
        *((int*)((byte*)c + 32)) = 0;
    }
    internal unsafe static int FileToDev2Length(FileToDev2* c)
    {
        // FileToDev2 serves reads from a memory block at offset 52 with its length at 56 and
        // position at 60; Length and Size return the same field, and IsOpen tests only the block
        // pointer.
        return *((int*)((byte*)c + 56));
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool FileToDev2IsOpen(FileToDev2* c)
    {
        return *((void**)((byte*)c + 52)) != null;
    }
    internal unsafe static void FileToDev2Position(FileToDev2* c, int pos)
    {
        *((int*)((byte*)c + 60)) = pos;
    }
    internal unsafe static int FileToDev2Position(FileToDev2* c)
    {
        return *((int*)((byte*)c + 60));
    }
    internal unsafe static int FileToDev2Size(FileToDev2* c)
    {
        return *((int*)((byte*)c + 56));
    }
    internal unsafe static int FileToDev2Read(FileToDev2* c, byte* buffer, int sz)
    {
        int ret;
        if (buffer == null || sz <= 0)
        {
            return 0;
        }

        // Reads the smaller of sz and length minus position; e.g. length 100, position 90 and sz
        // 32 copy 10 bytes and move the position to 100.
        ret = sz < *((int*)((byte*)c + 56)) - *((int*)((byte*)c + 60)) ? sz : *((int*)((byte*)c + 56)) - *((int*)((byte*)c + 60));
        if (ret <= 0)
        {
            return 0;
        }
        memcpy(buffer, *((byte**)((byte*)c + 52)) + *((int*)((byte*)c + 60)), (uint)ret);
        *((int*)((byte*)c + 60)) += ret;
        return ret;
    }
    internal unsafe static void FileToDev2Close(FileToDev2* c)
    {
        if (*((void**)((byte*)c + 52)) != null)
        {
            // The block is released through iwy and its pointer cleared, then length and position
            // are zeroed so later reads return 0.
            iwy(*((void**)((byte*)c + 52)));
            *((void**)((byte*)c + 52)) = null;
        }
        *((int*)((byte*)c + 56)) = 0;
        *((int*)((byte*)c + 60)) = 0;
    }
    internal unsafe static int FileEDevLength(FileEDev* c)
    {
        // FileEDev uses the same read model over a block at offset 8, with length at 12 and
        // position at 16.
        return *((int*)((byte*)c + 12));
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool FileEDevIsOpen(FileEDev* c)
    {
        return *((void**)((byte*)c + 8)) != null;
    }
    internal unsafe static void FileEDevPosition(FileEDev* c, int pos)
    {
        *((int*)((byte*)c + 16)) = pos;
    }
    internal unsafe static int FileEDevPosition(FileEDev* c)
    {
        return *((int*)((byte*)c + 16));
    }
    internal unsafe static int FileEDevSize(FileEDev* c)
    {
        return *((int*)((byte*)c + 12));
    }
    internal unsafe static int FileEDevRead(FileEDev* c, byte* buffer, int sz)
    {
        int ret;
        if (buffer == null || sz <= 0)
        {
            return 0;
        }

        // Same rule as FileToDev2Read: at most length minus position bytes, and 0 once the
        // position reaches the length.
        ret = sz < *((int*)((byte*)c + 12)) - *((int*)((byte*)c + 16)) ? sz : *((int*)((byte*)c + 12)) - *((int*)((byte*)c + 16));
        if (ret <= 0)
        {
            return 0;
        }
        // After a nonzero copy the position advances and the short at offset 20 rises by one, so
        // it counts successful reads, not bytes.
        memcpy(buffer, *((byte**)((byte*)c + 8)) + *((int*)((byte*)c + 16)), (uint)ret);
        *((int*)((byte*)c + 16)) += ret;
        *((short*)((byte*)c + 20)) += 1;
        return ret;
    }
}
