/*
 * Gathers unsafe helpers that work on native-layout objects through raw pointers and fixed byte
 * offsets. Most are thin layers: identity functions that return their argument, typed wrappers
 * that cast and forward to a more general helper, and empty bodies that make a call a no-op. The
 * helpers that do real work are these: placement constructors that use @new to get 4 or 8 bytes at
 * a given address and copy pointer-sized values into them, memmove range copies, and a tree-node
 * stepping routine. The network and timer helpers close a ping object, compute a one's-complement
 * checksum, gate TCP sends on a flag byte, and run a polling timer loop. No state is shared
 * between calls except what lives inside the objects passed in.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Returns its pointer unchanged; the std.bi tag only picks this overload and is never read.
    /// </summary>
    internal static unsafe std.zn** gdv(std.zn** _Val, std.bi __unnamed001)
    {
        std.zn** value = _Val;
        return value;
    }

    /// <summary>
    /// Forwards to ggo, whose body is empty, so the call has no effect.
    /// </summary>
    internal static unsafe void gdw(std.aaw* _Al, std.zn** _Ptr)
    {
        ggo(_Al, _Ptr);
    }

    internal static unsafe Resent_Data_Packet** gdx(Resent_Data_Packet** _Val, std.bi __unnamed001)
    {
        Resent_Data_Packet** value = _Val;
        return value;
    }

    /// <summary>
    /// Forwards to ggp, which has an empty body.
    /// </summary>
    internal static unsafe void gdy(std.aaw* _Al, Resent_Data_Packet** _Ptr)
    {
        ggp(_Al, _Ptr);
    }

    internal static unsafe std.zw* gdz(std.zw* _Arg)
    {
        std.zw* value = _Arg;
        return value;
    }

    /// <summary>
    /// Empty body, so calling it with any range has no effect on the YHUDP2 pointers.
    /// </summary>
    internal static unsafe void fzt(YHUDP2** _First, YHUDP2** _Last, std.zu* _Al, std._Scalar_ptr_iterator_tag __unnamed003)
    {
    }

    internal static unsafe std.aac** gea(std.aac** _Val, std.bi __unnamed001)
    {
        std.aac** value = _Val;
        return value;
    }

    /// <summary>
    /// Forwards to ggq, whose body is empty.
    /// </summary>
    internal static unsafe void geb(std.aax* _Al, std.aac** _Ptr)
    {
        ggq(_Al, _Ptr);
    }

    internal static unsafe TRecord** gec(TRecord** _Val, std.bi __unnamed001)
    {
        TRecord** value = _Val;
        return value;
    }

    /// <summary>
    /// Forwards to ggr, whose body is empty.
    /// </summary>
    internal static unsafe void ged(std.aax* _Al, TRecord** _Ptr)
    {
        ggr(_Al, _Ptr);
    }

    /// <summary>
    /// Always returns a default-valued tag whatever the pointers are; ggt passes it to gil, which
    /// ignores it.
    /// </summary>
    internal static unsafe std._Scalar_ptr_iterator_tag gef(sbyte** _First, sbyte** _Dest)
    {
        return default(std._Scalar_ptr_iterator_tag);
    }

    /// <summary>
    /// Empty body; no element in the range is touched.
    /// </summary>
    internal static unsafe void gaa(sbyte** _First, sbyte** _Last, std.zd* _Al, std._Scalar_ptr_iterator_tag __unnamed003)
    {
    }

    internal static unsafe std.mk** geg(std.mk** _Val, std.bi __unnamed001)
    {
        std.mk** value = _Val;
        return value;
    }

    /// <summary>
    /// Forwards to ggv, whose body is empty.
    /// </summary>
    internal static unsafe void geh(std.mo* _Al, std.mk** _Ptr)
    {
        ggv(_Al, _Ptr);
    }

    internal static unsafe std.mg* gei(std.mg* _Arg)
    {
        std.mg* value = _Arg;
        return value;
    }

    /// <summary>
    /// Casts to std.mo* and calls gfr, which only returns its pointer, so nothing is copied from
    /// _Right and value comes back unchanged.
    /// </summary>
    internal static unsafe std.mn* gej(std.mn* value, std.mg* _Right)
    {
        gfr((std.mo*)value, _Right);
        return value;
    }

    internal static unsafe int* gek(int* _Val, std.bi __unnamed001)
    {
        int* value = _Val;
        return value;
    }

    /// <summary>
    /// Forwards to ggw, whose body is empty.
    /// </summary>
    internal static unsafe void gel(std.mo* _Al, int* _Ptr)
    {
        ggw(_Al, _Ptr);
    }

    internal static unsafe std.zl* gem(std.zl* _Arg)
    {
        std.zl* value = _Arg;
        return value;
    }

    /// <summary>
    /// gfs returns its first argument untouched, so _Right is not read.
    /// </summary>
    internal static unsafe std.aal* gen(std.aal* value, std.zl* _Right)
    {
        gfs((std.aav*)value, _Right);
        return value;
    }

    internal static unsafe std.zq* geo(std.zq* _Arg)
    {
        std.zq* value = _Arg;
        return value;
    }

    /// <summary>
    /// gft returns its first argument untouched, so _Right is not read.
    /// </summary>
    internal static unsafe std.aan* gep(std.aan* value, std.zq* _Right)
    {
        gft((std.aaw*)value, _Right);
        return value;
    }

    internal static unsafe std.zh** ger(std.zh** _Val, std.bi __unnamed001)
    {
        std.zh** value = _Val;
        return value;
    }

    /// <summary>
    /// Forwards to gha, whose body is empty.
    /// </summary>
    internal static unsafe void ges(std.aar* _Al, std.zh** _Ptr)
    {
        gha(_Al, _Ptr);
    }

    internal static unsafe std.aaa* geu(std.aaa* _Arg)
    {
        std.aaa* value = _Arg;
        return value;
    }

    internal static unsafe std._One_then_variadic_args_t* gev(std._One_then_variadic_args_t* _Arg)
    {
        std._One_then_variadic_args_t* value = _Arg;
        return value;
    }

    internal static unsafe std.aab* gew(std.aab* _Arg)
    {
        std.aab* value = _Arg;
        return value;
    }

    /// <summary>
    /// ghb only reaches ghx, which returns its pointer, so the only write is gfl's zeroing of the
    /// first 8 bytes of value.
    /// </summary>
    internal static unsafe std.aaq* gex(std.aaq* value, std._One_then_variadic_args_t __unnamed000, std.aab* _Val1)
    {
        ghb((std.zy*)value, gew(_Val1));
        gfl((std.zx*)value);
        return value;
    }

    internal static unsafe std.aaf* gey(std.aaf* _Arg)
    {
        std.aaf* value = _Arg;
        return value;
    }

    /// <summary>
    /// gfu returns its first argument, so this copies nothing from _Right.
    /// </summary>
    internal static unsafe std.aat* gez(std.aat* value, std.aaf* _Right)
    {
        gfu((std.aax*)value, _Right);
        return value;
    }

    internal static unsafe std.mk** gfa(std.mk** _Arg)
    {
        std.mk** value = _Arg;
        return value;
    }

    /// <summary>
    /// Copy-constructs at _Ptr through ghc, which writes *value into 4 bytes placed at _Ptr.
    /// </summary>
    internal static unsafe void gfb(std.mo* _Al, std.mk** _Ptr, std.mk** value)
    {
        ghc(_Al, _Ptr, gfa(value));
    }

    internal static unsafe std.zi** gfc(std.zi** _Arg)
    {
        std.zi** value = _Arg;
        return value;
    }

    /// <summary>
    /// Same pattern as gfb for std.zi** slots, through ghd.
    /// </summary>
    internal static unsafe void gfd(std.aav* _Al, std.zi** _Ptr, std.zi** value)
    {
        ghd(_Al, _Ptr, gfc(value));
    }

    internal static unsafe std.zn** gfe(std.zn** _Arg)
    {
        std.zn** value = _Arg;
        return value;
    }

    /// <summary>
    /// Same pattern for std.zn** slots, through ghe.
    /// </summary>
    internal static unsafe void gff(std.aaw* _Al, std.zn** _Ptr, std.zn** value)
    {
        ghe(_Al, _Ptr, gfe(value));
    }

    internal static unsafe std.zh** gfg(std.zh** _Arg)
    {
        std.zh** value = _Arg;
        return value;
    }

    /// <summary>
    /// Same pattern for std.zh** slots, through ghf.
    /// </summary>
    internal static unsafe void gfh(std.aar* _Al, std.zh** _Ptr, std.zh** value)
    {
        ghf(_Al, _Ptr, gfg(value));
    }

    internal static unsafe std.aac** gfi(std.aac** _Arg)
    {
        std.aac** value = _Arg;
        return value;
    }

    /// <summary>
    /// Same pattern for std.aac** slots, through ghg.
    /// </summary>
    internal static unsafe void gfj(std.aax* _Al, std.aac** _Ptr, std.aac** value)
    {
        ghg(_Al, _Ptr, gfi(value));
    }

    /// <summary>
    /// Steps the position through gfp and gfq, which rewrite the node address stored in the first 4
    /// bytes of the object; the same object pointer is returned.
    /// </summary>
    internal static unsafe std.ys* gfk(std.ys* value)
    {
        gfp((std.xw*)value);
        return value;
    }

    /// <summary>
    /// Zeroes two 32-bit words at offsets 0 and 4, so the target must have at least 8 writable
    /// bytes.
    /// </summary>
    internal static unsafe std.zx* gfl(std.zx* value)
    {
        *(int*)value = 0;
        *(int*)((byte*)value + 4) = 0;
        return value;
    }

    /// <summary>
    /// Calls gal on three values taken from the node by frm, frl and frk, then passes the node
    /// itself to fra with a count of 1. The field reads come first so they happen while the node is
    /// still handed over intact.
    /// </summary>
    internal static unsafe void gfm(std.zz* value, std.zh* _Pnode)
    {
        gal(fre(value), gak(frm(_Pnode)));
        gal(fre(value), gak(frl(_Pnode)));
        gal(fre(value), gak(frk(_Pnode)));
        fra(fre(value), _Pnode, 1u);
    }

    /// <summary>
    /// Runs fzh on the value derived from the node through frj and fzg, then passes the node to fra
    /// with a count of 1.
    /// </summary>
    internal static unsafe void gfo(std.yu* value, std.zh* _Newnode)
    {
        fzh(fre((std.zz*)value), fzg(frj(_Newnode)));
        fra(fre((std.zz*)value), _Newnode, 1u);
    }

    internal static unsafe std.xw* gfp(std.xw* value)
    {
        gfq((std.zg*)value);
        return value;
    }

    /// <summary>
    /// Moves the node address held in the first 4 bytes of value. If the current node's flag (read
    /// through fvp) is set, it moves to the node fvm gives. If the node reached through fvo is
    /// unflagged, it moves to fvk of that node. Otherwise it climbs through fvn links. Example: B
    /// is the fvo child of A and B's fvo node is flagged. ptr2 becomes A, B equals fvo(A), so the
    /// value moves to A. Then ptr2 becomes A's fvn node C; A is not C's fvo link, so the loop
    /// breaks and the value becomes C.
    /// </summary>
    internal static unsafe std.zg* gfq(std.zg* value)
    {
        std.zh* ptr2 = null;
        if (*fvp(*(int*)value) != 0)
        {
            *(int*)value = *(int*)fvm(*(int*)value);
        }
        else if (*fvp(*(int*)fvo(*(int*)value)) == 0)
        {
            *(int*)value = fvk(*(int*)fvo(*(int*)value));
        }
        else
        {
            while (true)
            {
                // Node addresses are held as 32-bit ints here and in the other slot helpers, so
                // this layout relies on 4-byte pointers.
                ptr2 = (std.zh*)(*(int*)fvn(*(int*)value));
                // Climbing stops once the parent is flagged or the current node is not the
                // parent's fvo link.
                if (*fvp((int)ptr2) != 0 || *(int*)value != *(int*)fvo((int)ptr2))
                {
                    break;
                }
                *(int*)value = (int)ptr2;
            }
            // The final move to ptr2 is made only when the node reached is not flagged.
            if (*fvp(*(int*)value) == 0)
            {
                *(int*)value = (int)ptr2;
            }
        }
        return value;
    }

    /// <summary>
    /// Returns value without reading _Right; the typed wrappers above rely on this, so they copy
    /// nothing.
    /// </summary>
    internal static unsafe std.mo* gfr(std.mo* value, std.mg* _Right)
    {
        return value;
    }

    internal static unsafe std.aav* gfs(std.aav* value, std.zl* _Right)
    {
        return value;
    }

    internal static unsafe std.aaw* gft(std.aaw* value, std.zq* _Right)
    {
        return value;
    }

    internal static unsafe std.aax* gfu(std.aax* value, std.aaf* _Right)
    {
        return value;
    }

    internal static unsafe void gfv(std.zy* value, std.yt* _Ptr, std.aba* _Right)
    {
        // Goes through ghy to gix, which builds an 8-byte std.yt at _Ptr from _Right.
        ghy((std.aar*)value, _Ptr, gco(_Right));
    }

    internal static unsafe std.yt* gfw(std.yt* _Arg)
    {
        std.yt* value = _Arg;
        return value;
    }

    internal static unsafe d.__l2.xz* gga(d.__l2.xz* _Arg)
    {
        d.__l2.xz* value = _Arg;
        return value;
    }

    internal static unsafe void ggc(std.zf* value, sbyte** _Ptr, sbyte** _Right)
    {
        sbyte** ptr = (sbyte**)@new(4u, (void*)_Ptr);
        sbyte** left;
        if (ptr != null)
        {
            *ptr = *dln(_Right);
            left = ptr;
        }
        else
        {
            left = null;
        }
    }

    /// <summary>
    /// Same placement copy as ggc, but the stored pointer is read through gcv.
    /// </summary>
    internal static unsafe void ggd(std.zf* value, sbyte** _Ptr, sbyte** _Right)
    {
        sbyte** ptr = (sbyte**)@new(4u, (void*)_Ptr);
        sbyte** left;
        if (ptr != null)
        {
            *ptr = *gcv(_Right);
            left = ptr;
        }
        else
        {
            left = null;
        }
    }

    internal static unsafe void gge(std.mn* value, int* _Ptr, int* _Right)
    {
        // Chain gig then giz places one int at _Ptr copied from *_Right.
        gig((std.mo*)value, _Ptr, gcx(_Right));
    }

    internal static unsafe void ggf(std.aal* value, Resent_Receive_Data** _Ptr, Resent_Receive_Data** _Right)
    {
        // Chain gih then gja places one Resent_Receive_Data pointer at _Ptr.
        gih((std.aav*)value, _Ptr, gcz(_Right));
    }

    internal static unsafe void ggg(std.aan* value, Resent_Data_Packet** _Ptr, Resent_Data_Packet** _Right)
    {
        // Chain gii then gjb places one Resent_Data_Packet pointer at _Ptr.
        gii((std.aaw*)value, _Ptr, gdb(_Right));
    }

    internal static unsafe void ggh(std.zw* value, YHUDP2** _Ptr, YHUDP2** _Right)
    {
        // Placement copy of one YHUDP2 pointer, read through gde.
        YHUDP2** ptr = (YHUDP2**)@new(4u, (void*)_Ptr);
        YHUDP2** left;
        if (ptr != null)
        {
            *ptr = *gde(_Right);
            left = ptr;
        }
        else
        {
            left = null;
        }
    }

    internal static unsafe void ggi(std.zw* value, YHUDP2** _Ptr, YHUDP2** _Right)
    {
        // Same as ggh but the source is read through gdg.
        YHUDP2** ptr = (YHUDP2**)@new(4u, (void*)_Ptr);
        YHUDP2** left;
        if (ptr != null)
        {
            *ptr = *gdg(_Right);
            left = ptr;
        }
        else
        {
            left = null;
        }
    }

    /// <summary>
    /// Writes *_Val into _Count consecutive 4-byte slots and returns the slot just past the last
    /// one. Example: _Count 3 from address D fills D, D+4 and D+8 and returns D+12. With _Count 0
    /// it returns _Dest unchanged.
    /// </summary>
    internal static unsafe YHUDP2** ggj(YHUDP2** _Dest, uint _Count, YHUDP2** _Val)
    {
        while ((ulong)_Count > (ulong)((long)0))
        {
            // The count is unsigned and is decremented only while above zero, so the loop stops
            // exactly after _Count writes.
            _Count -= 1u;
            *_Dest = *_Val;
            _Dest = (YHUDP2**)((byte*)_Dest + 4);
        }
        return _Dest;
    }

    internal static unsafe void ggk(std.aar* value, std.yt* _Ptr)
    {
    }

    internal static unsafe void ggl(std.aat* value, TRecord** _Ptr, TRecord** _Right)
    {
        // Chain gij then gjc places one TRecord pointer at _Ptr.
        gij((std.aax*)value, _Ptr, gdo(_Right));
    }

    internal static unsafe void ggm(std.aav* value, std.zi** _Ptr)
    {
    }

    internal static unsafe void ggn(std.aav* value, Resent_Receive_Data** _Ptr)
    {
    }

    internal static unsafe void ggo(std.aaw* value, std.zn** _Ptr)
    {
    }

    internal static unsafe void ggp(std.aaw* value, Resent_Data_Packet** _Ptr)
    {
    }

    internal static unsafe void ggq(std.aax* value, std.aac** _Ptr)
    {
    }

    internal static unsafe void ggr(std.aax* value, TRecord** _Ptr)
    {
    }

    internal static unsafe sbyte** ggs(sbyte** _Src)
    {
        sbyte** value = _Src;
        return value;
    }

    /// <summary>
    /// Copies the pointers in [_First, _Last) to _Dest through gil and returns the end of the
    /// written range; the null from gik and the tag from gef are passed on but gil ignores them.
    /// </summary>
    internal static unsafe sbyte** ggt(sbyte** _First, sbyte** _Last, sbyte** _Dest, std.zd* _Al)
    {
        std._Scalar_ptr_iterator_tag tag = gef(_First, _Dest);
        return gil(_First, _Last, _Dest, _Al, gik(_First), tag);
    }

    /// <summary>
    /// Stores _Src into the slot at _Dest and returns that slot's address.
    /// </summary>
    internal static unsafe sbyte*** ggu(sbyte*** _Dest, sbyte** _Src)
    {
        *_Dest = _Src;
        return _Dest;
    }

    internal static unsafe void ggv(std.mo* value, std.mk** _Ptr)
    {
    }

    internal static unsafe void ggw(std.mo* value, int* _Ptr)
    {
    }

    internal static unsafe YHUDP2** ggx(YHUDP2** _Src)
    {
        YHUDP2** value = _Src;
        return value;
    }

    /// <summary>
    /// Copies the YHUDP2 pointers in [_First, _Last) to _Dest through gim and returns the end of
    /// the destination range.
    /// </summary>
    internal static unsafe YHUDP2** ggy(YHUDP2** _First, YHUDP2** _Last, YHUDP2** _Dest, std.zu* _Al)
    {
        std._Scalar_ptr_iterator_tag tag = gdj(_First, _Dest);
        return gim(_First, _Last, _Dest, _Al, gdi(_First), tag);
    }

    internal static unsafe YHUDP2*** ggz(YHUDP2*** _Dest, YHUDP2** _Src)
    {
        *_Dest = _Src;
        return _Dest;
    }

    internal static unsafe void gha(std.aar* value, std.zh** _Ptr)
    {
    }

    internal static unsafe std.zy* ghb(std.zy* value, std.aab* _Right)
    {
        // ghx returns its pointer without reading _Right, so this makes no change.
        ghx((std.aar*)value, _Right);
        return value;
    }

    internal static unsafe void ghc(std.mo* value, std.mk** _Ptr, std.mk** _Right)
    {
        // Gets 4 bytes at _Ptr through @new and, if non-null, stores the std.mk pointer from
        // _Right there; the same shape repeats in ghd, ghe, ghf and ghg for other element types.
        std.mk** ptr = (std.mk**)@new(4u, (void*)_Ptr);
        std.mk** left;
        if (ptr != null)
        {
            *ptr = *gfa(_Right);
            left = ptr;
        }
        else
        {
            left = null;
        }
    }

    internal static unsafe void ghd(std.aav* value, std.zi** _Ptr, std.zi** _Right)
    {
        std.zi** ptr = (std.zi**)@new(4u, (void*)_Ptr);
        std.zi** left;
        if (ptr != null)
        {
            *ptr = *gfc(_Right);
            left = ptr;
        }
        else
        {
            left = null;
        }
    }

    internal static unsafe void ghe(std.aaw* value, std.zn** _Ptr, std.zn** _Right)
    {
        std.zn** ptr = (std.zn**)@new(4u, (void*)_Ptr);
        std.zn** left;
        if (ptr != null)
        {
            *ptr = *gfe(_Right);
            left = ptr;
        }
        else
        {
            left = null;
        }
    }

    internal static unsafe void ghf(std.aar* value, std.zh** _Ptr, std.zh** _Right)
    {
        std.zh** ptr = (std.zh**)@new(4u, (void*)_Ptr);
        std.zh** left;
        if (ptr != null)
        {
            *ptr = *gfg(_Right);
            left = ptr;
        }
        else
        {
            left = null;
        }
    }

    internal static unsafe void ghg(std.aax* value, std.aac** _Ptr, std.aac** _Right)
    {
        std.aac** ptr = (std.aac**)@new(4u, (void*)_Ptr);
        std.aac** left;
        if (ptr != null)
        {
            *ptr = *gfi(_Right);
            left = ptr;
        }
        else
        {
            left = null;
        }
    }

    internal static unsafe void* ghi(std.abh* value)
    {
        // Returns the address 4 bytes into the std.abh object; ghp computes it and gio passes it
        // through.
        return (void*)gio(ghp(value));
    }

    internal static unsafe void ghk(std.abh* value)
    {
        // Takes the same offset-4 address through jen and hands it down through gip, giw and gjj
        // to fkb; the default std.yh only selects gip's signature.
        std.yh result = default(std.yh);
        gip(result, jen(value));
    }

    internal static unsafe std.aau* ghm(std.abh* value, void* _Where)
    {
        std.bi xSample = default(std.bi);
        // Forwards to gis with a default std.bi tag.
        return gis(value, _Where, xSample);
    }

    internal static unsafe uint ghn(std.yu* value)
    {
        std._Nil xSample = default(std._Nil);
        // Resolves to ghw through jdm, ghr and ghv, so the result is the fixed constant ghw
        // returns, whatever the object holds.
        return ghr(jdm((std.zz*)value), xSample);
    }

    internal static unsafe void gho(std.abi* value, std.abh* _Ptr, uint _Count)
    {
        // Goes through ghu to git with the same pointer and count; value itself is not used
        // further.
        ghu((std.abk*)value, _Ptr, _Count);
    }

    internal static unsafe d.__l2.xz* ghp(std.abh* value)
    {
        // The storage handed out starts 4 bytes into std.abh; ghs only reinterprets that address.
        return ghs((std.abj*)((byte*)value + 4));
    }

    internal static unsafe d.__l2.xz* jen(std.abh* value)
    {
        // Same offset-4 address as ghp, reached through jep.
        return jep((std.abj*)((byte*)value + 4));
    }

    internal static unsafe std.mg* ghq(std.abh* value)
    {
        // Returns the same offset-4 address, typed as std.mg*.
        return ght((std.abj*)((byte*)value + 4));
    }

    internal static unsafe uint ghr(std.zy* value, std._Nil tag)
    {
        return ghv((std.aar*)value);
    }

    internal static unsafe std.zy* jdm(std.zz* value)
    {
        // jec is a plain cast, so the result is whatever jdz returns, retyped as std.zy*.
        return jec(jdz((std.aap*)value));
    }

    internal static unsafe d.__l2.xz* ghs(std.abj* value)
    {
        return (d.__l2.xz*)value;
    }

    internal static unsafe d.__l2.xz* jep(std.abj* value)
    {
        return (d.__l2.xz*)value;
    }

    internal static unsafe std.mg* ght(std.abj* value)
    {
        return (std.mg*)value;
    }

    internal static unsafe void ghu(std.abk* value, std.abh* _Ptr, uint _Count)
    {
        git(_Ptr, _Count);
    }

    internal static unsafe std.zy* jec(std.aaq* value)
    {
        return (std.zy*)value;
    }

    internal static unsafe uint ghv(std.aar* _Al)
    {
        return ghw(_Al);
    }

    internal static unsafe uint ghw(std.aar* value)
    {
        // Constant result that does not depend on the object passed in.
        return 178956970u;
    }

    internal static unsafe std.aar* ghx(std.aar* value, std.aab* _Right)
    {
        return value;
    }

    internal static unsafe void ghy(std.aar* value, std.yt* _Ptr, std.aba* _Right)
    {
        // Passes _Right through gco and builds the std.yt at _Ptr with gix.
        gix(value, _Ptr, gco(_Right));
    }

    internal static unsafe std.zh* ghz(std.yu* value, std.zh* _Node, std.yt* __unnamed001)
    {
        // Returns _Node unchanged; value and the std.yt argument are ignored.
        return _Node;
    }

    internal static unsafe std.ys* gia(std.ys* _Arg)
    {
        std.ys* value = _Arg;
        return value;
    }

    internal static unsafe bool* gib(bool* _Arg)
    {
        bool* value = _Arg;
        return value;
    }

    internal static unsafe std.ys* gic(std.ys* _Arg)
    {
        std.ys* value = _Arg;
        return value;
    }

    /// <summary>
    /// Supplies a default std.bi tag and calls the two-argument overload, which returns true, so
    /// the result is always true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool gid(d.__l2.xz* _Arg)
    {
        std.bi xSample = default(std.bi);
        return gid(_Arg, xSample);
    }

    internal static unsafe std.abi* gie(std.abi* value, std.mg* _Right)
    {
        giu((std.abk*)value, _Right);
        return value;
    }

    /// <summary>
    /// Gets raw storage from fwh, constructs into it through giy with _Val and _Ax, and only then
    /// passes the constructed block to fwi. The other arguments are not read.
    /// </summary>
    internal static unsafe void gif(std.aah* value, d.__l2.xz* _Val, std.mg* _Ax, std.abh* __unnamed002, std.abi* _Al, std.bi __unnamed004)
    {
        std.abh* ptr = (std.abh*)fwh(value);
        giy(_Al, ptr, gga(_Val), _Ax);
        fwi(value, (std.aau*)ptr);
    }

    internal static unsafe void gig(std.mo* value, int* _Ptr, int* _Right)
    {
        giz(value, _Ptr, gcx(_Right));
    }

    internal static unsafe void gih(std.aav* value, Resent_Receive_Data** _Ptr, Resent_Receive_Data** _Right)
    {
        gja(value, _Ptr, gcz(_Right));
    }

    internal static unsafe void gii(std.aaw* value, Resent_Data_Packet** _Ptr, Resent_Data_Packet** _Right)
    {
        gjb(value, _Ptr, gdb(_Right));
    }

    internal static unsafe void gij(std.aax* value, TRecord** _Ptr, TRecord** _Right)
    {
        gjc(value, _Ptr, gdo(_Right));
    }

    /// <summary>
    /// Returns null whatever it is given; gil receives this value and does not use it.
    /// </summary>
    internal static unsafe sbyte** gik(sbyte** value)
    {
        return null;
    }

    /// <summary>
    /// Finds the element count by shifting the byte distance right by 2, since elements are 4
    /// bytes. memmove then copies num*4 bytes even when the ranges overlap, and the result is _Dest
    /// advanced by those bytes. Example: _Last 12 bytes past _First gives num 3, 12 bytes copied,
    /// and _Dest+12 returned.
    /// </summary>
    internal static unsafe sbyte** gil(sbyte** _First, sbyte** _Last, sbyte** _Dest, std.zd* __unnamed003, sbyte** __unnamed004, std._Scalar_ptr_iterator_tag __unnamed005)
    {
        uint num = (uint)(int)((ulong)((long)_Last - (long)_First >> 2));
        return (sbyte**)((byte*)memmove((void*)_Dest, (void*)_First, num * 4u) + (int)(num * 4u));
    }

    internal static unsafe YHUDP2** gim(YHUDP2** _First, YHUDP2** _Last, YHUDP2** _Dest, std.zu* __unnamed003, YHUDP2** __unnamed004, std._Scalar_ptr_iterator_tag __unnamed005)
    {
        // Same copy as gil for YHUDP2 pointers.
        uint num = (uint)(int)((ulong)((long)_Last - (long)_First >> 2));
        return (YHUDP2**)((byte*)memmove((void*)_Dest, (void*)_First, num * 4u) + (int)(num * 4u));
    }

    internal static unsafe std.abi* jer(std.abi* value, std.mg* _Right)
    {
        giu((std.abk*)value, _Right);
        return value;
    }

    internal static unsafe void gin(std.abi* value, std.abh* _Ptr)
    {
        // Ends at gjl, which calls gjp with flags 0, so the object is processed by gjq but its
        // memory is not released.
        gjd((std.abk*)value, _Ptr);
    }

    internal static unsafe d.__l2.xz* gio(d.__l2.xz* _Val)
    {
        std.bi xSample = default(std.bi);
        return gje(_Val, xSample);
    }

    internal static unsafe void gip(std.yh __unnamed000, d.__l2.xz* value)
    {
        // The std.yh argument only selects this overload; the pointer goes on to giw.
        giw(giv(value));
    }

    internal static unsafe std.mg* giq(std.mg* _Arg)
    {
        std.mg* value = _Arg;
        return value;
    }

    internal static unsafe void gir(std.abi* value, std.abh* _Ptr, d.__l2.xz* _Obj, std.mg* _Ax)
    {
        // Forwards through gjg to gjm with _Obj and _Ax passed through identity helpers.
        gjg((std.abk*)value, _Ptr, gga(_Obj), gjf(_Ax));
    }

    internal static unsafe std.mg* jeo(std.abh* value)
    {
        // Offset-4 address again, typed as std.mg*.
        return jeq((std.abj*)((byte*)value + 4));
    }

    internal static unsafe std.mg* jeq(std.abj* value)
    {
        return (std.mg*)value;
    }

    internal static unsafe std.abk* giu(std.abk* value, std.mg* _Right)
    {
        return value;
    }

    internal static unsafe d.__l2.xz* giv(d.__l2.xz* _Arg)
    {
        d.__l2.xz* value = _Arg;
        return value;
    }

    internal static unsafe void giw(d.__l2.xz* _Obj)
    {
        gjj(giv(_Obj));
    }

    internal static unsafe void gix(std.aar* value, std.yt* _Ptr, std.aba* _Right)
    {
        // Gets 8 bytes at _Ptr through @new; gji then fills both 4-byte halves from _Right.
        // Nothing is written if @new yields null.
        std.yt* ptr = (std.yt*)@new(8u, (void*)_Ptr);
        std.yt* left;
        if (ptr != null)
        {
            left = gji(ptr, gco(_Right));
        }
        else
        {
            left = null;
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool gid(d.__l2.xz* _Arg, std.bi tag)
    {
        return true;
    }

    internal static unsafe void giy(std.abi* value, std.abh* _Ptr, d.__l2.xz* _Obj, std.mg* _Ax)
    {
        // Forwards through gjk to gju.
        gjk((std.abk*)value, _Ptr, gga(_Obj), gei(_Ax));
    }

    internal static unsafe void giz(std.mo* value, int* _Ptr, int* _Right)
    {
        // Places one int at _Ptr copied from *_Right when @new returns non-null.
        int* ptr = (int*)@new(4u, (void*)_Ptr);
        int* left;
        if (ptr != null)
        {
            *ptr = *gcx(_Right);
            left = ptr;
        }
        else
        {
            left = null;
        }
    }

    internal static unsafe void gja(std.aav* value, Resent_Receive_Data** _Ptr, Resent_Receive_Data** _Right)
    {
        Resent_Receive_Data** ptr = (Resent_Receive_Data**)@new(4u, (void*)_Ptr);
        Resent_Receive_Data** left;
        if (ptr != null)
        {
            *ptr = *gcz(_Right);
            left = ptr;
        }
        else
        {
            left = null;
        }
    }

    internal static unsafe void gjb(std.aaw* value, Resent_Data_Packet** _Ptr, Resent_Data_Packet** _Right)
    {
        Resent_Data_Packet** ptr = (Resent_Data_Packet**)@new(4u, (void*)_Ptr);
        Resent_Data_Packet** left;
        if (ptr != null)
        {
            *ptr = *gdb(_Right);
            left = ptr;
        }
        else
        {
            left = null;
        }
    }

    internal static unsafe void gjc(std.aax* value, TRecord** _Ptr, TRecord** _Right)
    {
        TRecord** ptr = (TRecord**)@new(4u, (void*)_Ptr);
        TRecord** left;
        if (ptr != null)
        {
            *ptr = *gdo(_Right);
            left = ptr;
        }
        else
        {
            left = null;
        }
    }

    internal static unsafe void gjd(std.abk* value, std.abh* _Ptr)
    {
        gjl(value, _Ptr);
    }

    internal static unsafe d.__l2.xz* gje(d.__l2.xz* _Val, std.bi __unnamed001)
    {
        d.__l2.xz* value = _Val;
        return value;
    }

    internal static unsafe std.mg* gjf(std.mg* _Arg)
    {
        std.mg* value = _Arg;
        return value;
    }

    internal static unsafe void gjg(std.abk* value, std.abh* _Ptr, d.__l2.xz* _Obj, std.mg* _Ax)
    {
        gjm(value, _Ptr, gga(_Obj), gjf(_Ax));
    }

    internal static unsafe void gjh(std.abi* value, std.abh* _Ptr, d.__l2.xz* _Obj, std.mg* _Ax)
    {
        // Forwards through gjo to gjw, with _Obj passed through gjn.
        gjo((std.abk*)value, _Ptr, gjn(_Obj), gei(_Ax));
    }

    /// <summary>
    /// Copies the int at offset 0 and the YHTimer pointer value at offset 4 from _Right, matching
    /// the 8 bytes gix allocates.
    /// </summary>
    internal static unsafe std.yt* gji(std.yt* value, std.aba* _Right)
    {
        *(int*)value = *gjs((int*)_Right);
        *(int*)((byte*)value + 4) = *(int*)gjt((YHTimer**)((byte*)_Right + 4));
        return value;
    }

    internal static unsafe void gjj(d.__l2.xz* _Obj)
    {
        fkb(giv(_Obj));
    }

    internal static unsafe void gjk(std.abk* value, std.abh* _Ptr, d.__l2.xz* _Obj, std.mg* _Ax)
    {
        gju(value, _Ptr, gga(_Obj), gei(_Ax));
    }

    internal unsafe static void gjl(std.abk* value, std.abh* _Ptr)
    {
        // Flags 0 means gjp runs gjq but skips the delete, leaving the storage to its owner.
        gjp(_Ptr, 0u);
    }

    internal static unsafe d.__l2.xz* gjn(d.__l2.xz* _Arg)
    {
        d.__l2.xz* value = _Arg;
        return value;
    }

    internal static unsafe void gjo(std.abk* value, std.abh* _Ptr, d.__l2.xz* _Obj, std.mg* _Ax)
    {
        gjw(value, _Ptr, gjn(_Obj), gei(_Ax));
    }

    /// <summary>
    /// Always runs gjq first. It then frees the 20-byte block only when bit 0 of flags is set, and
    /// returns the same address either way. Example: flags 1 or 3 free the block; flags 0 or 2 do
    /// not.
    /// </summary>
    internal static unsafe void* gjp(std.abh* value, uint flags)
    {
        gjq(value);
        if ((flags & 1u) > 0u)
        {
            delete((void*)value, 20u);
        }
        return (void*)value;
    }

    internal static unsafe int* gjs(int* _Arg)
    {
        int* value = _Arg;
        return value;
    }

    internal static unsafe YHTimer** gjt(YHTimer** _Arg)
    {
        YHTimer** value = _Arg;
        return value;
    }

    [SpecialName]
    internal static unsafe std.mg* fss(std.mg* value, std.mg* _Right)
    {
        // Returns value without copying anything from _Right.
        return value;
    }

    internal static unsafe int gkl(YHNet* value)
    {
        // Reads the 32-bit field at byte offset 76 of the YHNet object.
        return *(int*)((long)value + 76L);
    }

    internal static unsafe YHNetEnv* ConstructYHNetEnv(YHNetEnv* value)
    {
        // Returns the pointer as given without initializing any field.
        return value;
    }

    internal static unsafe void DestroyYHNetEnv(YHNetEnv* value)
    {
    }

    internal static void NetCleanup()
    {
        // Winsock counts WSAStartup calls, so each call here balances one earlier successful
        // startup.
        WSACleanup();
    }

    internal static unsafe void gkq(YHPing* value)
    {
    }

    /// <summary>
    /// Clears the field at offset 120 first. Each handle field is reset to its sentinel (-1 or 0)
    /// after release, so a second call skips work already done.
    /// </summary>
    internal static unsafe void YHPingClose(YHPing* value)
    {
        *(int*)((long)value + 120L) = 0;
        if (*(int*)((long)value + 108L) != -1)
        {
            // The event is signalled, signalled again after a 10 ms sleep, and only then closed,
            // so a wait on it can return before the handle is gone.
            WSASetEvent(*(int*)((long)value + 108L));
            Sleep(10u);
            WSASetEvent(*(int*)((long)value + 108L));
            WSACloseEvent(*(int*)((long)value + 108L));
            *(int*)((long)value + 108L) = -1;
        }
        if (*(int*)((long)value + 104L) != -1)
        {
            // The socket at offset 104 is closed only if it is not the -1 sentinel.
            closesocket((uint)(*(int*)((long)value + 104L)));
            *(int*)((long)value + 104L) = -1;
        }
        if (*(int*)((long)value + 116L) != 0)
        {
            // The buffer at offset 116 is freed only when non-zero.
            free(*(int*)((long)value + 116L));
            *(int*)((long)value + 116L) = 0;
        }
    }

    internal static unsafe int YHPingPing(YHPing* c, uint dwDestIP, PingReply* pPingReply, uint dwTimeout)
    {
        return gkx(c, dwDestIP, pPingReply, dwTimeout);
    }

    internal static unsafe int YHPingPing(YHPing* c, sbyte* szDestIP, PingReply* pPingReply, uint dwTimeout)
    {
        if (szDestIP != null)
        {
            // inet_addr turns dotted IPv4 text into a network-order address; a null string returns
            // 0 without calling gkx.
            return gkx(c, inet_addr(szDestIP), pPingReply, dwTimeout);
        }
        return 0;
    }

    /// <summary>
    /// Computes the one's-complement Internet checksum over nSize bytes, summing 16-bit words into
    /// a 32-bit accumulator. Example: words 0x0001 and 0xFFFF sum to 0x10000. Folding gives 1, and
    /// the complement returns 0xFFFE.
    /// </summary>
    internal static unsafe ushort YHPingChecksum(YHPing* value, ushort* pBuffer, int nSize)
    {
        uint num = 0u;
        while (nSize > 1)
        {
            num += (uint)(*pBuffer);
            pBuffer++;
            nSize -= 2;
        }
        if (nSize != 0)
        {
            // An odd trailing byte is added on its own as a low-order value.
            num += (uint)(*(byte*)pBuffer);
        }
        // The first fold can carry again, for example 0x1FFFF folds to 0x10000. The second
        // addition folds that carry, and the cast to ushort drops the upper bits left after the
        // complement.
        num = (num >> 16) + (num & 65535u);
        num += num >> 16;
        return (ushort)(~num);
    }

    internal unsafe static void gla(YHTCP* value)
    {
    }

    internal unsafe static void* YHTCPThreadProc(YHTCP* value)
    {
        // Runs glg on the object and always returns null.
        glg(value);
        return null;
    }

    internal static unsafe void YHTCPDisconnect(YHTCP* value)
    {
        // The flag byte at offset 83 is cleared before glk runs, so repeated calls reach glk only
        // once until the flag is set again.
        if (*((byte*)value + 83) != 0)
        {
            *((byte*)value + 83) = 0;
            glk(value);
        }
    }

    internal static unsafe int gli(YHTCP* value, sbyte* buffer, int size)
    {
        // Returns -1 without calling glj while the flag byte at offset 83 is zero.
        if (*((byte*)value + 83) == 0)
        {
            return -1;
        }
        return glj(value, buffer, size);
    }

    internal static unsafe void gll(YHTCP* value, [MarshalAs(UnmanagedType.U1)] bool flag)
    {
    }

    internal unsafe static void gln(YHTCP* value)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool glm(YHTCP* value, int timeout)
    {
        // Returns true whatever the timeout.
        return true;
    }

    internal static unsafe void* YHTimerThreadProc(YHTimer* value)
    {
        // A positive value at offset 48 is an initial delay. If YHThreadWait reports true the
        // thread exits without firing; otherwise glw runs once at once.
        if (*(int*)((long)value + 48L) > 0)
        {
            if (YHThreadWait((YHThread*)value, *(int*)((long)value + 48L)))
            {
                return null;
            }
            glw(value);
        }
        // Elapsed time is computed with unsigned subtraction, so the difference stays correct when
        // GetTickCount wraps around.
        uint tickCount = GetTickCount();
        int num = 0;
        while (true)
        {
            // The 1 ms sleep sets the polling step, so a firing can start up to about one step
            // after the interval is reached.
            Sleep(1u);
            // A zero byte at offset 9 ends the loop on the next pass.
            if (*((byte*)value + 9L) == 0)
            {
                break;
            }
            // A non-zero byte at offset 40 also ends the loop, through the break after this block.
            if (*((byte*)value + 40L) == 0)
            {
                // While the byte at offset 42 is non-zero, ticks pass without firing, and the
                // start tick is not reset.
                if (*((byte*)value + 42L) == 0)
                {
                    // The interval is read again on every pass, so a change made through YHTimerSetInterval
                    // applies to the current wait. A negative interval becomes a very large
                    // unsigned value and the callback never fires. Zero fires on every pass.
                    num = *(int*)((long)value + 52L);
                    if (GetTickCount() - tickCount >= (uint)num)
                    {
                        // The offset-9 byte is checked again just before firing, so a stop set
                        // during the wait prevents one more callback.
                        if (*((byte*)value + 9L) == 0)
                        {
                            break;
                        }
                        glw(value);
                        // The start tick is taken after glw returns, so time spent in the callback
                        // does not count toward the next interval.
                        tickCount = GetTickCount();
                    }
                }
                continue;
            }
            break;
        }
        return null;
    }

    internal unsafe static void glx(YHTimer* value)
    {
    }

    /// <summary>
    /// Writes the interval at offset 52, which the running timer loop reads on each pass.
    /// </summary>
    internal static unsafe void YHTimerSetInterval(YHTimer* value, int interval)
    {
        *(int*)((long)value + 52L) = interval;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool gmc(std.yj* value)
    {
        // Returns the negation of fwm on the same object.
        return !fwm((std.aah*)value);
    }

    internal static unsafe std.yj* fnv(std.yj* value)
    {
        // Runs fsr on the object and returns the same pointer.
        fsr((std.aah*)value);
        return value;
    }

    internal static unsafe void gme(std.yj* value, std.yj* _Right)
    {
        // Casts both objects to std.aah* and forwards to gmf.
        gmf((std.aah*)value, (std.aah*)_Right);
    }

    internal static unsafe std.yj* gmh(std.yj* _Arg)
    {
        std.yj* value = _Arg;
        return value;
    }

    internal static unsafe std.aah* gmi(std.aah* _Arg)
    {
        std.aah* value = _Arg;
        return value;
    }

    internal unsafe static void gmj(YHUDP* value)
    {
    }
}
