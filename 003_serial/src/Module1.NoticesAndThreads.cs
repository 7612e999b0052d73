/*
 * Implements, on raw 32-bit layouts, two circular doubly linked lists with a sentinel head. Each
 * node holds next at offset 0, prev at 4 and the value from 8, and each list stores the head
 * pointer at 0 and the count at 4. One list holds s_msg values in 60-byte nodes, the other
 * INoticeListener pointers in 12-byte nodes. Construction, iterators, clearing and freeing run
 * through chains of cast and forwarding helpers into shared allocate and construct/destroy
 * routines. The rest covers thread objects built on Win32 event handles (-1 means no handle), a
 * tick count, byte copies for a message factory and a pointer-vector push-back.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Returns the inverse of MessageIteratorsEqual, so two iterators differ exactly when their
    /// node pointers in the first 4 bytes differ; the list each iterator was adopted into plays no
    /// part.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool MessageIteratorsDiffer(std.alf* self, std.alf* _Right)
    {
        int num;
        if (!Module1.MessageIteratorsEqual(self, _Right))
        {
            num = 1;
        }
        else
        {
            num = 0;
        }
        bool result = num != 0;
        return result;
    }

    /// <summary>
    /// Unlinks and frees every element node but keeps the sentinel, leaving an empty list that can
    /// be filled again; the sentinel itself is freed only through iif.
    /// </summary>
    internal static unsafe void MessageListClear(std.alj* self)
    {
        // The first element (head's next) is saved before the head is relinked to itself, because
        // after the next two stores it can no longer be reached from the head.
        std.alr* node = *Module1.ijd(*Module1.iiz((std.alt*)self));
        *Module1.ijd(*Module1.iiz((std.alt*)self)) = *Module1.iiz((std.alt*)self);
        *Module1.ijc(*Module1.iiz((std.alt*)self)) = *Module1.iiz((std.alt*)self);
        *Module1.jhb((std.alt*)self) = 0;
        // The list is circular, so the last element's next still points at the head and the walk
        // ends there; on an empty list node already equals the head and nothing is freed.
        while (node != *Module1.iiz((std.alt*)self))
        {
            // The successor is read first because ije destroys this node and passes its memory to
            // ikf, after which its next slot must not be read.
            std.alr* next = *Module1.ijd(node);
            Module1.ije((std.all*)self, node);
            node = next;
        }
    }

    /// <summary>
    /// True when the count at offset 4 is zero; the nodes themselves are not inspected.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool MessageListEmpty(std.alj* self)
    {
        int num;
        if (*(int*)Module1.iiy((std.alt*)self) == 0)
        {
            num = 1;
        }
        else
        {
            num = 0;
        }
        bool result = num != 0;
        return result;
    }

    /// <summary>
    /// Returns the count at offset 4, which MessageListClear resets to 0.
    /// </summary>
    internal static unsafe uint MessageListSize(std.alj* self)
    {
        uint result = (uint)(*(int*)Module1.iiy((std.alt*)self));
        return result;
    }

    /// <summary>
    /// Builds in dest an iterator on the sentinel head node, adopted into this list, and returns
    /// dest; no node is allocated.
    /// </summary>
    internal static unsafe std.ali* MessageListEnd(std.alj* self, std.ali* dest)
    {
        Module1.iiv(dest, *Module1.iiz((std.alt*)self), Module1.ija((std.alt*)self));
        std.ali* result = dest;
        return result;
    }

    /// <summary>
    /// Builds in dest an iterator on head's next. On an empty list that is the head itself, so the
    /// result equals MessageListEnd and MessageIteratorsEqual reports them equal.
    /// </summary>
    internal static unsafe std.ali* MessageListBegin(std.alj* self, std.ali* dest)
    {
        Module1.iiv(dest, *Module1.ijd(*Module1.iiz((std.alt*)self)), Module1.ija((std.alt*)self));
        std.ali* result = dest;
        return result;
    }

    /// <summary>
    /// Frees only the listener list's sentinel through iim and ijt, which skip the value-slot step
    /// used for element nodes; element nodes still linked are not freed here.
    /// </summary>
    internal static unsafe void iie(std.alk* self)
    {
        Module1.iim((std.alo*)self);
    }

    /// <summary>
    /// Frees only the message list's sentinel through ijb and ikh, which skip the s_msg teardown
    /// that ije performs on element nodes; element nodes still linked are not freed here.
    /// </summary>
    internal static unsafe void iif(std.all* self)
    {
        Module1.ijb((std.alt*)self);
    }

    /// <summary>
    /// Advances a listener iterator in place to the next node and returns it; from begin, size
    /// calls reach the sentinel.
    /// </summary>
    internal static unsafe std.alg* ihi(std.alg* self)
    {
        Module1.iii((std.alc*)self);
        std.alg* result = self;
        return result;
    }

    /// <summary>
    /// Constructs a listener iterator in place on _Pnode and adopts it into _Plist through ikn.
    /// </summary>
    internal static unsafe std.alg* iig(std.alg* self, std.alm* _Pnode, std.aln* _Plist)
    {
        Module1.ijn((std.alc*)self, _Pnode, _Plist);
        return self;
    }

    /// <summary>
    /// Equality of listener iterators compares only the node pointer at offset 0.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ListenerIteratorsEqual(std.alc* self, std.alc* _Right)
    {
        int num;
        if (unchecked(*(int*)self == *(int*)_Right))
        {
            num = 1;
        }
        else
        {
            num = 0;
        }
        bool result = num != 0;
        return result;
    }

    /// <summary>
    /// Dereferences a listener iterator by returning the address of the INoticeListener pointer
    /// stored 8 bytes into the current node.
    /// </summary>
    internal static unsafe INoticeListener** iij(std.alc* self)
    {
        INoticeListener** result = Module1.ijo(*(std.alm**)self);
        return result;
    }

    /// <summary>
    /// Address of the head-node pointer, the first field of the listener list.
    /// </summary>
    internal static unsafe std.alm** iik(std.alo* self)
    {
        std.alm** result = (std.alm**)Module1.iil(self);
        return result;
    }

    /// <summary>
    /// The list and its inner storage start at the same address, so this only reinterprets the
    /// pointer.
    /// </summary>
    internal static unsafe std.aln* iil(std.alo* self)
    {
        std.aln* result = Module1.ijk((std.alw*)self);
        return result;
    }

    /// <summary>
    /// Frees whatever node is stored as head, that is, the sentinel.
    /// </summary>
    internal static unsafe void iim(std.alo* self)
    {
        Module1.ijt(self, *Module1.iik(self));
    }

    /// <summary>
    /// Address of a listener node's next link at offset 0; ijw gives the prev link at offset 4.
    /// </summary>
    internal static unsafe std.alm** iin(std.alm* _Pnode)
    {
        std.alm** result = Module1.ijp(_Pnode);
        return result;
    }

    /// <summary>
    /// Tears down one listener element node: both link slots and the listener pointer slot go to
    /// their destroy helpers, then the node is released with a count of 1 through ijq.
    /// </summary>
    internal static unsafe void iio(std.alk* self, std.alm* _Pnode)
    {
        Module1.ilg(Module1.ijs((std.alo*)self), Module1.ilf(Module1.iin(_Pnode)));
        Module1.ilg(Module1.ijs((std.alo*)self), Module1.ilf(Module1.ijw(_Pnode)));
        Module1.ili(Module1.ijs((std.alo*)self), Module1.ilh(Module1.ijv(_Pnode)));
        Module1.ijq(Module1.ijs((std.alo*)self), _Pnode, 1U);
    }

    /// <summary>
    /// Constructs an empty listener list in place from allocator _Al and returns self.
    /// </summary>
    internal static unsafe std.alk* iip(std.alk* self, std.alp* _Al)
    {
        Module1.iju((std.alo*)self, _Al);
        return self;
    }

    /// <summary>
    /// Empties the listener list through ijx, keeping the sentinel.
    /// </summary>
    internal static unsafe void iiq(std.alh* self)
    {
        Module1.ijx(self);
    }

    /// <summary>
    /// Builds in dest an iterator on the listener list's head node, its end position, adopted into
    /// the list; the same shape as MessageListEnd for the other list.
    /// </summary>
    internal static unsafe std.alq* iit(std.alh* self, std.alq* dest)
    {
        Module1.ijl(dest, *Module1.iik((std.alo*)self), Module1.iil((std.alo*)self));
        std.alq* result = dest;
        return result;
    }

    internal static unsafe std.alp* iiu(std.alp* self)
    {
        return self;
    }

    /// <summary>
    /// Advances a message iterator to the next node in place and returns it.
    /// </summary>
    internal static unsafe std.ali* ihr(std.ali* self)
    {
        Module1.ika((std.alf*)self);
        std.ali* result = self;
        return result;
    }

    /// <summary>
    /// Constructs a message iterator on _Pnode adopted into _Plist.
    /// </summary>
    internal static unsafe std.ali* iiv(std.ali* self, std.alr* _Pnode, std.als* _Plist)
    {
        Module1.ikb((std.alf*)self, _Pnode, _Plist);
        return self;
    }

    /// <summary>
    /// Two message iterators are equal when their node pointers at offset 0 match.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool MessageIteratorsEqual(std.alf* self, std.alf* _Right)
    {
        int num;
        if (unchecked(*(int*)self == *(int*)_Right))
        {
            num = 1;
        }
        else
        {
            num = 0;
        }
        bool result = num != 0;
        return result;
    }

    /// <summary>
    /// Dereferences a message iterator, giving the s_msg that starts 8 bytes into the current node.
    /// </summary>
    internal static unsafe s_msg* iix(std.alf* self)
    {
        s_msg* result = Module1.ikc(*(std.alr**)self);
        return result;
    }

    /// <summary>
    /// Address of the element count, 4 bytes after the head pointer.
    /// </summary>
    internal static unsafe uint* iiy(std.alt* self)
    {
        uint* result = (uint*)(unchecked((nint)Module1.jhc(self) + 4));
        return result;
    }

    /// <summary>
    /// Reaches the same count field as iiy, going through ija instead of jhc; both casts land on
    /// the list start, so the 0 written here by MessageListClear is what MessageListEmpty and
    /// MessageListSize read.
    /// </summary>
    internal static unsafe uint* jhb(std.alt* self)
    {
        uint* result = (uint*)(unchecked((nint)Module1.ija(self) + 4));
        return result;
    }

    /// <summary>
    /// Address of the message list's head pointer at offset 0.
    /// </summary>
    internal static unsafe std.alr** iiz(std.alt* self)
    {
        std.alr** result = (std.alr**)Module1.ija(self);
        return result;
    }

    internal static unsafe std.als* ija(std.alt* self)
    {
        std.als* result = Module1.ijy((std.aly*)self);
        return result;
    }

    /// <summary>
    /// Frees the node stored as head, with no s_msg teardown.
    /// </summary>
    internal static unsafe void ijb(std.alt* self)
    {
        Module1.ikh(self, *Module1.iiz(self));
    }

    /// <summary>
    /// Address of a message node's prev link at offset 4; ijd gives next at offset 0.
    /// </summary>
    internal static unsafe std.alr** ijc(std.alr* _Pnode)
    {
        std.alr** result = Module1.ikd(_Pnode);
        return result;
    }

    internal static unsafe std.alr** ijd(std.alr* _Pnode)
    {
        std.alr** result = Module1.ike(_Pnode);
        return result;
    }

    /// <summary>
    /// Tears down one message element node. The two link slots go to destroy helpers that do
    /// nothing, the s_msg at offset 8 is destroyed in place through ilm down to inn with flags 0,
    /// and then the node goes to ikf with a count of 1.
    /// </summary>
    internal static unsafe void ije(std.all* self, std.alr* _Pnode)
    {
        Module1.ilk(Module1.ikg((std.alt*)self), Module1.ilj(Module1.ijd(_Pnode)));
        Module1.ilk(Module1.ikg((std.alt*)self), Module1.ilj(Module1.ijc(_Pnode)));
        Module1.ilm(Module1.ikg((std.alt*)self), Module1.ill(Module1.ikj(_Pnode)));
        // Freeing comes last because every slot touched above lies inside this node.
        Module1.ikf(Module1.ikg((std.alt*)self), _Pnode, 1U);
    }

    /// <summary>
    /// Constructs an empty message list in place from _Al.
    /// </summary>
    internal static unsafe std.all* ijf(std.all* self, std.alu* _Al)
    {
        Module1.iki((std.alt*)self, _Al);
        return self;
    }

    /// <summary>
    /// Empties the message list; same effect as MessageListClear.
    /// </summary>
    internal static unsafe void ijg(std.alj* self)
    {
        Module1.MessageListClear(self);
    }

    /// <summary>
    /// Builds in dest an end iterator on the message list's head node.
    /// </summary>
    internal static unsafe std.alv* iji(std.alj* self, std.alv* dest)
    {
        Module1.ijz(dest, *Module1.iiz((std.alt*)self), Module1.ija((std.alt*)self));
        std.alv* result = dest;
        return result;
    }

    internal static unsafe std.alu* ijj(std.alu* self)
    {
        return self;
    }

    internal static unsafe std.aln* ijk(std.alw* self)
    {
        std.aln* result = (std.aln*)self;
        return result;
    }

    internal static unsafe std.alq* ijl(std.alq* self, std.alm* _Pnode, std.aln* _Plist)
    {
        Module1.ikn((std.ald*)self, _Pnode, _Plist);
        return self;
    }

    /// <summary>
    /// Reads the node pointer held by a listener iterator.
    /// </summary>
    internal static unsafe std.alm* ijm(std.ald* self)
    {
        std.alm* result = *(std.alm**)self;
        return result;
    }

    /// <summary>
    /// Moves the iterator to its node's next link without checking for the sentinel, so stepping
    /// from end lands on the first element, or on the head again if the list is empty.
    /// </summary>
    internal static unsafe std.alc* iii(std.alc* self)
    {
        *(std.alm**)self = *Module1.ijp(*(std.alm**)self);
        std.alc* result = self;
        return result;
    }

    internal static unsafe std.alc* ijn(std.alc* self, std.alm* _Pnode, std.aln* _Plist)
    {
        Module1.ikn((std.ald*)self, _Pnode, _Plist);
        return self;
    }

    /// <summary>
    /// The listener pointer sits 8 bytes into a 12-byte node, after the two 4-byte links.
    /// </summary>
    internal static unsafe INoticeListener** ijo(std.alm* _Pnode)
    {
        INoticeListener** result = (INoticeListener**)(unchecked((nint)_Pnode + 8));
        return result;
    }

    internal static unsafe std.alm** ijp(std.alm* _Pnode)
    {
        std.alm** result = (std.alm**)_Pnode;
        return result;
    }

    /// <summary>
    /// Releases _Count listener nodes at _Ptr through ikp and ilp.
    /// </summary>
    internal static unsafe void ijq(std.alx* self, std.alm* _Ptr, uint _Count)
    {
        Module1.ikp((std.ama*)self, _Ptr, _Count);
    }

    /// <summary>
    /// Address of the listener count, 4 bytes after the head pointer.
    /// </summary>
    internal static unsafe uint* ijr(std.alo* self)
    {
        uint* result = (uint*)(unchecked((nint)Module1.iil(self) + 4));
        return result;
    }

    internal static unsafe std.aln* jha(std.alo* self)
    {
        std.aln* result = Module1.jhd((std.alw*)self);
        return result;
    }

    internal static unsafe std.alx* ijs(std.alo* self)
    {
        std.alx* result = Module1.ikm((std.alw*)self);
        return result;
    }

    /// <summary>
    /// Frees a listener node without touching its value slot: the link slots first, then the node
    /// itself through ijq.
    /// </summary>
    internal static unsafe void ijt(std.alo* self, std.alm* _Pnode)
    {
        Module1.ilg(Module1.ijs(self), Module1.ilf(Module1.iin(_Pnode)));
        Module1.ilg(Module1.ijs(self), Module1.ilf(Module1.ijw(_Pnode)));
        Module1.ijq(Module1.ijs(self), _Pnode, 1U);
    }

    /// <summary>
    /// Order matters here: iln sets up the allocator part and zeroes head and count, and only then
    /// is the head slot overwritten with the node from ikq, which calls ikw with two null
    /// arguments.
    /// </summary>
    internal static unsafe std.alo* iju(std.alo* self, std.alp* _Al)
    {
        Module1.iln((std.alw*)self, default(std._One_then_variadic_args_t), _Al);
        *Module1.iik(self) = Module1.ikq(self);
        return self;
    }

    internal static unsafe INoticeListener** ijv(std.alm* _Pnode)
    {
        INoticeListener** result = Module1.ijo(_Pnode);
        return result;
    }

    internal static unsafe std.alm** ijw(std.alm* _Pnode)
    {
        std.alm** result = Module1.iko(_Pnode);
        return result;
    }

    /// <summary>
    /// Same clearing steps as MessageListClear, for the listener list. Destroying a listener slot does nothing
    /// (ini is empty), so the listeners themselves are left alive and only the nodes are freed.
    /// </summary>
    internal static unsafe void ijx(std.alh* self)
    {
        std.alm* node = *Module1.iin(*Module1.iik((std.alo*)self));
        *Module1.iin(*Module1.iik((std.alo*)self)) = *Module1.iik((std.alo*)self);
        *Module1.ijw(*Module1.iik((std.alo*)self)) = *Module1.iik((std.alo*)self);
        *Module1.ijr((std.alo*)self) = 0;
        while (node != *Module1.iik((std.alo*)self))
        {
            std.alm* next = *Module1.iin(node);
            Module1.iio((std.alk*)self, node);
            node = next;
        }
    }

    internal static unsafe std.als* ijy(std.aly* self)
    {
        std.als* result = (std.als*)self;
        return result;
    }

    internal static unsafe std.alv* ijz(std.alv* self, std.alr* _Pnode, std.als* _Plist)
    {
        Module1.ikt((std.ale*)self, _Pnode, _Plist);
        return self;
    }

    /// <summary>
    /// Steps a message iterator to its node's next link in place.
    /// </summary>
    internal static unsafe std.alf* ika(std.alf* self)
    {
        *(std.alr**)self = *Module1.ike(*(std.alr**)self);
        std.alf* result = self;
        return result;
    }

    internal static unsafe std.alf* ikb(std.alf* self, std.alr* _Pnode, std.als* _Plist)
    {
        Module1.ikt((std.ale*)self, _Pnode, _Plist);
        return self;
    }

    /// <summary>
    /// The s_msg begins 8 bytes into a message node, after the next and prev links; those 8 bytes
    /// plus the 52 that inn deletes for a message give the 60-byte node size ilu uses.
    /// </summary>
    internal static unsafe s_msg* ikc(std.alr* _Pnode)
    {
        s_msg* result = (s_msg*)(unchecked((nint)_Pnode + 8));
        return result;
    }

    internal static unsafe std.alr** ikd(std.alr* _Pnode)
    {
        std.alr** result = (std.alr**)(unchecked((nint)_Pnode + 4));
        return result;
    }

    internal static unsafe std.alr** ike(std.alr* _Pnode)
    {
        std.alr** result = (std.alr**)_Pnode;
        return result;
    }

    /// <summary>
    /// Releases _Count message nodes at _Ptr through iku and ilq.
    /// </summary>
    internal static unsafe void ikf(std.alz* self, std.alr* _Ptr, uint _Count)
    {
        Module1.iku((std.amb*)self, _Ptr, _Count);
    }

    internal static unsafe std.als* jhc(std.alt* self)
    {
        std.als* result = Module1.jhf((std.aly*)self);
        return result;
    }

    internal static unsafe std.alz* ikg(std.alt* self)
    {
        std.alz* result = Module1.ikr((std.aly*)self);
        return result;
    }

    /// <summary>
    /// Frees a message node without destroying an s_msg: only its two link slots are passed to the
    /// destroy helpers, then the node itself is released.
    /// </summary>
    internal static unsafe void ikh(std.alt* self, std.alr* _Pnode)
    {
        Module1.ilk(Module1.ikg(self), Module1.ilj(Module1.ijd(_Pnode)));
        Module1.ilk(Module1.ikg(self), Module1.ilj(Module1.ijc(_Pnode)));
        Module1.ikf(Module1.ikg(self), _Pnode, 1U);
    }

    /// <summary>
    /// ilo builds the allocator part and zeroes head and count; only after that does the head slot
    /// receive the node from ikv, which calls ikx with two nulls.
    /// </summary>
    internal static unsafe std.alt* iki(std.alt* self, std.alu* _Al)
    {
        Module1.ilo((std.aly*)self, default(std._One_then_variadic_args_t), _Al);
        *Module1.iiz(self) = Module1.ikv(self);
        return self;
    }

    internal static unsafe s_msg* ikj(std.alr* _Pnode)
    {
        s_msg* result = Module1.ikc(_Pnode);
        return result;
    }

    internal static unsafe std.aln* jhd(std.alw* self)
    {
        std.aln* result = (std.aln*)self;
        return result;
    }

    internal static unsafe std.alx* ikm(std.alw* self)
    {
        std.alx* result = (std.alx*)self;
        return result;
    }

    /// <summary>
    /// Stores the node pointer in the first 4 bytes, then passes the iterator and list to
    /// IteratorAdopt; shared by the listener iterator constructors ijl and ijn.
    /// </summary>
    internal static unsafe std.ald* ikn(std.ald* self, std.alm* _Pnode, std.aln* _Plist)
    {
        *(std.alm**)self = _Pnode;
        Module1.IteratorAdopt((std._Iterator_base0*)self, _Plist);
        return self;
    }

    internal static unsafe std.alm** iko(std.alm* _Pnode)
    {
        std.alm** result = (std.alm**)(unchecked((nint)_Pnode + 4));
        return result;
    }

    internal static unsafe void ikp(std.ama* self, std.alm* _Ptr, uint _Count)
    {
        Module1.ilp(_Ptr, _Count);
    }

    internal static unsafe std.alm* ikq(std.alo* self)
    {
        std.alm* result = Module1.ikw(self, null, null);
        return result;
    }

    internal static unsafe std.als* jhf(std.aly* self)
    {
        std.als* result = (std.als*)self;
        return result;
    }

    internal static unsafe std.alz* ikr(std.aly* self)
    {
        std.alz* result = (std.alz*)self;
        return result;
    }

    internal static unsafe std.alr* iks(std.ale* self)
    {
        std.alr* result = *(std.alr**)self;
        return result;
    }

    /// <summary>
    /// Message-iterator counterpart of ikn, used by ikb and ijz.
    /// </summary>
    internal static unsafe std.ale* ikt(std.ale* self, std.alr* _Pnode, std.als* _Plist)
    {
        *(std.alr**)self = _Pnode;
        Module1.IteratorAdopt((std._Iterator_base0*)self, _Plist);
        return self;
    }

    internal static unsafe void iku(std.amb* self, std.alr* _Ptr, uint _Count)
    {
        Module1.ilq(_Ptr, _Count);
    }

    internal static unsafe std.alr* ikv(std.alt* self)
    {
        std.alr* result = Module1.ikx(self, null, null);
        return result;
    }

    internal static unsafe std.alm* iky(std.alx* self, uint _Count)
    {
        std.alm* result = Module1.ila((std.ama*)self, _Count);
        return result;
    }

    internal static unsafe std.alr* ikz(std.alz* self, uint _Count)
    {
        std.alr* result = Module1.ilb((std.amb*)self, _Count);
        return result;
    }

    /// <summary>
    /// Listener node allocation passes a null hint and true, so large requests take the aligned
    /// path in ilt.
    /// </summary>
    internal static unsafe std.alm* ila(std.ama* self, uint _Count)
    {
        std.alm* result = Module1.ilt(_Count, null, true);
        return result;
    }

    internal static unsafe std.alr* ilb(std.amb* self, uint _Count)
    {
        std.alr* result = Module1.ilu(_Count, null, true);
        return result;
    }

    internal static unsafe std.alm** ilf(std.alm** _Val)
    {
        std.alm** result = Module1.imm(_Val, default(std.bi));
        return result;
    }

    internal static unsafe void ilg(std.alx* self, std.alm** _Ptr)
    {
        Module1.imn((std.ama*)self, _Ptr);
    }

    internal static unsafe INoticeListener** ilh(INoticeListener** _Val)
    {
        INoticeListener** result = Module1.imo(_Val, default(std.bi));
        return result;
    }

    internal static unsafe void ili(std.alx* self, INoticeListener** _Ptr)
    {
        Module1.imp((std.ama*)self, _Ptr);
    }

    internal static unsafe std.alr** ilj(std.alr** _Val)
    {
        std.alr** result = Module1.imq(_Val, default(std.bi));
        return result;
    }

    internal static unsafe void ilk(std.alz* self, std.alr** _Ptr)
    {
        Module1.imr((std.amb*)self, _Ptr);
    }

    internal static unsafe s_msg* ill(s_msg* _Val)
    {
        s_msg* result = Module1.ims(_Val, default(std.bi));
        return result;
    }

    internal static unsafe void ilm(std.alz* self, s_msg* _Ptr)
    {
        Module1.imt((std.amb*)self, _Ptr);
    }

    internal static unsafe std.alw* iln(std.alw* self, std._One_then_variadic_args_t tag, std.alp* _Val1)
    {
        Module1.imv((std.alx*)self, Module1.imu(_Val1));
        Module1.ilv((std.aln*)self);
        return self;
    }

    internal static unsafe std.aly* ilo(std.aly* self, std._One_then_variadic_args_t tag, std.alu* _Val1)
    {
        Module1.imx((std.alz*)self, Module1.imw(_Val1));
        Module1.ilx((std.als*)self);
        return self;
    }

    internal static unsafe void ilr(std.alx* self, std.alm** _Ptr, std.alm** value)
    {
        Module1.imz((std.ama*)self, _Ptr, Module1.imy(value));
    }

    internal static unsafe void ils(std.alz* self, std.alr** _Ptr, std.alr** value)
    {
        Module1.inb((std.amb*)self, _Ptr, Module1.ina(value));
    }

    /// <summary>
    /// Allocates raw storage for _Count listener nodes of 12 bytes each and returns it; a count of
    /// 0 returns null without allocating, and hint is not read.
    /// </summary>
    internal static unsafe std.alm* ilt(uint _Count, std.alm* hint, [MarshalAs(UnmanagedType.U1)] bool _Try_aligned_allocation)
    {
        void* ptr = null;
        std.alm* result;
        if (unchecked(_Count == 0U))
        {
            result = (std.alm*)ptr;
        }
        else
        {
            // 357913941 is the largest count whose size fits in 32 bits: 357913941 × 12 =
            // 4294967292, and one more would wrap. Larger counts go to iwx before any size is
            // computed; imf reports the same value as the maximum size.
            if (357913941U < _Count)
            {
                Module1.iwx();
            }
            uint num = unchecked(_Count * 12U);
            // With _Try_aligned_allocation set, blocks of 4096 bytes or more take the
            // over-allocating path that returns a 32-byte-aligned address; smaller blocks come
            // straight from new.
            if (_Try_aligned_allocation && 4096U <= num)
            {
                // The 35 extra bytes leave room to round up to a 32-byte boundary while keeping 4
                // bytes below the result for the raw pointer; if the addition wraps, the sum is
                // not larger than num and iwx is called.
                uint value = unchecked(num + 35U);
                if (unchecked(value <= num))
                {
                    Module1.iwx();
                }
                uint num2 = unchecked((uint)Module1.@new(value));
                if (unchecked(num2 == 0U))
                {
                    Module1._invalid_parameter_noinfo_noreturn();
                }
                // Rounds raw + 35 down to a multiple of 32 (the mask clears the low 5 bits).
                // Example: raw 0x1004 gives 0x1027, rounded to 0x1020, and the raw address goes
                // into the int at 0x101C. The result always lies between raw + 4 and raw + 35, so
                // that slot and the num bytes after it stay inside the block.
                ptr = (void*)(unchecked(num2 + 35U & 4294967264U));
                *(int*)(unchecked((nint)ptr + 4 * checked((nint)(-1)))) = (int)num2;
            }
            else
            {
                // A null result from new leads to _invalid_parameter_noinfo_noreturn rather than
                // to a null return.
                ptr = Module1.@new(num);
                if (ptr == null)
                {
                    Module1._invalid_parameter_noinfo_noreturn();
                }
            }
            result = (std.alm*)ptr;
        }
        return result;
    }

    /// <summary>
    /// Same allocation scheme as ilt, for message nodes of 60 bytes: 71582788 × 60 = 4294967280 is
    /// the largest such size that fits in 32 bits, and img reports that count as the maximum.
    /// </summary>
    internal static unsafe std.alr* ilu(uint _Count, std.alr* hint, [MarshalAs(UnmanagedType.U1)] bool _Try_aligned_allocation)
    {
        void* ptr = null;
        std.alr* result;
        if (unchecked(_Count == 0U))
        {
            result = (std.alr*)ptr;
        }
        else
        {
            if (71582788U < _Count)
            {
                Module1.iwx();
            }
            uint num = unchecked(_Count * 60U);
            if (_Try_aligned_allocation && 4096U <= num)
            {
                uint value = unchecked(num + 35U);
                if (unchecked(value <= num))
                {
                    Module1.iwx();
                }
                uint num2 = unchecked((uint)Module1.@new(value));
                if (unchecked(num2 == 0U))
                {
                    Module1._invalid_parameter_noinfo_noreturn();
                }
                ptr = (void*)(unchecked(num2 + 35U & 4294967264U));
                *(int*)(unchecked((nint)ptr + 4 * checked((nint)(-1)))) = (int)num2;
            }
            else
            {
                ptr = Module1.@new(num);
                if (ptr == null)
                {
                    Module1._invalid_parameter_noinfo_noreturn();
                }
            }
            result = (std.alr*)ptr;
        }
        return result;
    }

    /// <summary>
    /// Zeroes the first two ints, the head pointer and the count, so a new listener list starts
    /// with no head and size 0 until iju installs one.
    /// </summary>
    internal static unsafe std.aln* ilv(std.aln* self)
    {
        *(int*)self = 0;
        *(int*)(unchecked((nint)self + 4)) = 0;
        return self;
    }

    /// <summary>
    /// Message-list counterpart of ilv, reached from ilo during iki.
    /// </summary>
    internal static unsafe std.als* ilx(std.als* self)
    {
        *(int*)self = 0;
        *(int*)(unchecked((nint)self + 4)) = 0;
        return self;
    }

    /// <summary>
    /// Maximum listener-list size, reached through the allocator chain down to imf: always
    /// 357913941.
    /// </summary>
    internal static unsafe uint ilz(std.alh* self)
    {
        uint result = Module1.imb(Module1.jhe((std.alo*)self), default(std._Nil));
        return result;
    }

    /// <summary>
    /// Maximum message-list size, always 71582788 through img.
    /// </summary>
    internal static unsafe uint ima(std.alj* self)
    {
        uint result = Module1.imc(Module1.jhg((std.alt*)self), default(std._Nil));
        return result;
    }

    internal static unsafe uint imb(std.alx* self, std._Nil nil)
    {
        uint result = Module1.imd((std.ama*)self);
        return result;
    }

    internal static unsafe std.alx* jhe(std.alo* self)
    {
        std.alx* result = Module1.jhh((std.alw*)self);
        return result;
    }

    internal static unsafe uint imc(std.alz* self, std._Nil nil)
    {
        uint result = Module1.ime((std.amb*)self);
        return result;
    }

    internal static unsafe std.alz* jhg(std.alt* self)
    {
        std.alz* result = Module1.jhi((std.aly*)self);
        return result;
    }

    internal static unsafe std.alx* jhh(std.alw* self)
    {
        std.alx* result = (std.alx*)self;
        return result;
    }

    internal static unsafe uint imd(std.ama* _Al)
    {
        uint result = Module1.imf(_Al);
        return result;
    }

    internal static unsafe std.alz* jhi(std.aly* self)
    {
        std.alz* result = (std.alz*)self;
        return result;
    }

    internal static unsafe uint ime(std.amb* _Al)
    {
        uint result = Module1.img(_Al);
        return result;
    }

    internal static unsafe uint imf(std.ama* self)
    {
        return 357913941U;
    }

    internal static unsafe uint img(std.amb* self)
    {
        return 71582788U;
    }

    /// <summary>
    /// Returns its argument unchanged, as do imk, imm, imo, imq, ims, imu, imw, imy and ina; the
    /// std.bi tag arguments of some of them are not read.
    /// </summary>
    internal static unsafe INoticeListener** imi(INoticeListener** _Arg)
    {
        return _Arg;
    }

    internal static unsafe s_msg* imk(s_msg* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.alm** imm(std.alm** _Val, std.bi tag)
    {
        return _Val;
    }

    internal static unsafe void imn(std.ama* _Al, std.alm** _Ptr)
    {
        Module1.inh(_Al, _Ptr);
    }

    internal static unsafe INoticeListener** imo(INoticeListener** _Val, std.bi tag)
    {
        return _Val;
    }

    internal static unsafe void imp(std.ama* _Al, INoticeListener** _Ptr)
    {
        Module1.ini(_Al, _Ptr);
    }

    internal static unsafe std.alr** imq(std.alr** _Val, std.bi tag)
    {
        return _Val;
    }

    internal static unsafe void imr(std.amb* _Al, std.alr** _Ptr)
    {
        Module1.inj(_Al, _Ptr);
    }

    internal static unsafe s_msg* ims(s_msg* _Val, std.bi tag)
    {
        return _Val;
    }

    internal static unsafe void imt(std.amb* _Al, s_msg* _Ptr)
    {
        Module1.ink(_Al, _Ptr);
    }

    internal static unsafe std.alp* imu(std.alp* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.alx* imv(std.alx* self, std.alp* _Right)
    {
        Module1.inc((std.ama*)self, _Right);
        return self;
    }

    internal static unsafe std.alu* imw(std.alu* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.alz* imx(std.alz* self, std.alu* _Right)
    {
        Module1.ind((std.amb*)self, _Right);
        return self;
    }

    internal static unsafe std.alm** imy(std.alm** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void imz(std.ama* _Al, std.alm** _Ptr, std.alm** value)
    {
        Module1.inl(_Al, _Ptr, Module1.imy(value));
    }

    internal static unsafe std.alr** ina(std.alr** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void inb(std.amb* _Al, std.alr** _Ptr, std.alr** value)
    {
        Module1.inm(_Al, _Ptr, Module1.ina(value));
    }

    internal static unsafe std.ama* inc(std.ama* self, std.alp* allocator)
    {
        return self;
    }

    internal static unsafe std.amb* ind(std.amb* self, std.alu* allocator)
    {
        return self;
    }

    internal static unsafe void inf(std.alx* self, INoticeListener** _Ptr, INoticeListener** value)
    {
        Module1.inr((std.ama*)self, _Ptr, Module1.imi(value));
    }

    internal static unsafe void ing(std.alz* self, s_msg* _Ptr, s_msg* value)
    {
        Module1.ins((std.amb*)self, _Ptr, Module1.imk(value));
    }

    /// <summary>
    /// Destroying a link slot does nothing; inj behaves the same for message links.
    /// </summary>
    internal static unsafe void inh(std.ama* self, std.alm** _Ptr)
    {
    }

    internal static unsafe void ini(std.ama* self, INoticeListener** _Ptr)
    {
    }

    internal static unsafe void inj(std.amb* self, std.alr** _Ptr)
    {
    }

    /// <summary>
    /// Destroys the s_msg in place by calling inn with flags 0, so the message memory is not
    /// deleted on its own; it goes away with its node.
    /// </summary>
    internal static unsafe void ink(std.amb* self, s_msg* _Ptr)
    {
        Module1.inn(_Ptr, 0U);
    }

    /// <summary>
    /// Constructs a node link in the 4 bytes at _Ptr, obtained from new(4, _Ptr), by copying the
    /// pointer held at value; nothing is written if new returns null. inm and inv do the same for
    /// message links and listener pointers.
    /// </summary>
    internal static unsafe void inl(std.ama* self, std.alm** _Ptr, std.alm** value)
    {
        std.alm** ptr = (std.alm**)Module1.@new(4U, _Ptr);
        if (ptr != null)
        {
            *(int*)ptr = *(int*)Module1.imy(value);
        }
    }

    internal static unsafe void inm(std.amb* self, std.alr** _Ptr, std.alr** value)
    {
        std.alr** ptr = (std.alr**)Module1.@new(4U, _Ptr);
        if (ptr != null)
        {
            *(int*)ptr = *(int*)Module1.ina(value);
        }
    }

    /// <summary>
    /// Runs igw on the message and, only when bit 0 of flags is set, also deletes its 52 bytes;
    /// with flags 0, as ink passes, the storage is left to its owner. Returns self either way.
    /// </summary>
    internal static unsafe void* inn(s_msg* self, uint flags)
    {
        Module1.igw(self);
        if (unchecked((flags & 1U) != 0U))
        {
            Module1.delete(self, 52U);
        }
        return (void*)self;
    }

    internal static unsafe byte* ino(byte* _Src)
    {
        return _Src;
    }

    internal static unsafe void inr(std.ama* _Al, INoticeListener** _Ptr, INoticeListener** value)
    {
        Module1.inv(_Al, _Ptr, Module1.imi(value));
    }

    internal static unsafe void ins(std.amb* _Al, s_msg* _Ptr, s_msg* value)
    {
        Module1.inw(_Al, _Ptr, Module1.imk(value));
    }

    internal static unsafe void inv(std.ama* self, INoticeListener** _Ptr, INoticeListener** value)
    {
        INoticeListener** ptr = (INoticeListener**)Module1.@new(4U, _Ptr);
        if (ptr != null)
        {
            *(int*)ptr = *(int*)Module1.imi(value);
        }
    }

    /// <summary>
    /// Adds the byte distance from _First to _Last to *_Off; for example, _First at 100 and _Last
    /// at 108 add 8.
    /// </summary>
    internal static unsafe void inx(byte* _First, byte* _Last, uint* _Off, std.random_access_iterator_tag tag)
    {
        *(int*)_Off = unchecked(*(int*)_Off + (int)(unchecked((nint)_Last - (nint)_First)));
    }

    /// <summary>
    /// The flag byte at 0 is cleared and the locker at +4 is constructed. DestroyAtomicBoolean destroys that locker.
    /// </summary>
    internal static unsafe AtomicBoolean* ConstructAtomicBoolean(AtomicBoolean* self)
    {
        *((byte*)self) = 0;
        Module1.dlw((YHLocker*)(unchecked((nint)self + 4)));
        return self;
    }

    /// <summary>
    /// Destroys the locker at offset 4 that ConstructAtomicBoolean set up; the flag byte is left as
    /// is.
    /// </summary>
    internal static unsafe void DestroyAtomicBoolean(AtomicBoolean* self)
    {
        Module1.dlx((YHLocker*)(unchecked((nint)self + 4)));
    }

    /// <summary>
    /// Starts a thread object with 0 in its first int, the handle slots at 4, 8 and 12 set to -1,
    /// which the other TThread routines treat as no handle, and the flag byte at 16 cleared, so
    /// TThreadStop does nothing until that flag is set.
    /// </summary>
    internal static unsafe TThread* ConstructTThread(TThread* self)
    {
        *(int*)self = 0;
        *(int*)(unchecked((nint)self + 4)) = -1;
        *(int*)(unchecked((nint)self + 8)) = -1;
        *(int*)(unchecked((nint)self + 12)) = -1;
        *(byte*)(unchecked((nint)self + 16)) = 0;
        return self;
    }

    /// <summary>
    /// Closes each handle slot that is not -1, in the order 12, 8, 4, and resets it to -1, so a
    /// second call, or a call after TThreadStop, closes nothing.
    /// </summary>
    internal static unsafe void DestroyTThread(TThread* self)
    {
        if (unchecked(*(int*)(unchecked((nint)self + 12)) != -1))
        {
            Module1.CloseHandle(*(int*)(unchecked((nint)self + 12)));
            *(int*)(unchecked((nint)self + 12)) = -1;
        }
        if (unchecked(*(int*)(unchecked((nint)self + 8)) != -1))
        {
            Module1.CloseHandle(*(int*)(unchecked((nint)self + 8)));
            *(int*)(unchecked((nint)self + 8)) = -1;
        }
        if (unchecked(*(int*)(unchecked((nint)self + 4)) != -1))
        {
            Module1.CloseHandle(*(int*)(unchecked((nint)self + 4)));
            *(int*)(unchecked((nint)self + 4)) = -1;
        }
    }

    /// <summary>
    /// Waits on the handle at offset 8 for up to millsecond milliseconds; only WAIT_TIMEOUT (258)
    /// gives false, and any other result of the wait gives true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TThreadWait(TThread* self, int millsecond)
    {
        bool result;
        // A negative millsecond becomes a large unsigned value; -1 turns into 0xFFFFFFFF, which
        // Windows treats as INFINITE.
        uint num = Module1.WaitForSingleObject(*(int*)(unchecked((nint)self + 8)), unchecked((uint)millsecond));
        if (unchecked(num == 258U))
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
    /// Signals the event at +12, which TThreadStop waits on.
    /// </summary>
    internal static unsafe void TThreadSignalExit(TThread* self)
    {
        if (unchecked(*(int*)(unchecked((nint)self + 12)) != -1))
        {
            Module1.SetEvent(*(int*)(unchecked((nint)self + 12)));
        }
    }

    /// <summary>
    /// Shuts a running thread object down once: the flag at 16 is cleared first, so later calls,
    /// and calls on an object whose flag was never set, do nothing.
    /// </summary>
    internal static unsafe void TThreadStop(TThread* self)
    {
        if (unchecked(*(byte*)(unchecked((nint)self + 16)) != 0))
        {
            *(byte*)(unchecked((nint)self + 16)) = 0;
            // The event at +8 (the one TThreadWait waits on) is signalled, then the code waits without
            // timeout for the +12 event. The handles are closed only after that wait returns.
            if (unchecked(*(int*)(unchecked((nint)self + 8)) != -1))
            {
                Module1.SetEvent(*(int*)(unchecked((nint)self + 8)));
            }
            if (unchecked(*(int*)(unchecked((nint)self + 12)) != -1))
            {
                Module1.WaitForSingleObject(*(int*)(unchecked((nint)self + 12)), uint.MaxValue);
            }
            // After the wait, the handles close in the order 12, 8, 4 and each slot goes back to
            // -1, so a later DestroyTThread skips them.
            if (unchecked(*(int*)(unchecked((nint)self + 12)) != -1))
            {
                Module1.CloseHandle(*(int*)(unchecked((nint)self + 12)));
                *(int*)(unchecked((nint)self + 12)) = -1;
            }
            if (unchecked(*(int*)(unchecked((nint)self + 8)) != -1))
            {
                Module1.CloseHandle(*(int*)(unchecked((nint)self + 8)));
                *(int*)(unchecked((nint)self + 8)) = -1;
            }
            if (unchecked(*(int*)(unchecked((nint)self + 4)) != -1))
            {
                Module1.CloseHandle(*(int*)(unchecked((nint)self + 4)));
                *(int*)(unchecked((nint)self + 4)) = -1;
            }
        }
    }

    /// <summary>
    /// Reports whether the byte at offset 42 of the message is non-zero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool iol(s_t_message* self)
    {
        return *(byte*)(unchecked((nint)self + 42)) != 0;
    }

    /// <summary>
    /// Counts the ms-long ticks needed to cover second seconds, rounding up, and writes the
    /// leftover milliseconds to *mod. Example: second 5 and ms 300 give 5000 / 300 = 16 remainder
    /// 200, so *mod is 200 and the result 17; second 2 and ms 500 give 4 with *mod 0.
    /// </summary>
    internal static unsafe int CountTicks(int second, int ms, int* mod)
    {
        int num = unchecked(second * 1000);
        *mod = unchecked(num % ms);
        int result;
        if (unchecked(*mod == 0))
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return unchecked(num / ms + result);
    }

    /// <summary>
    /// Reports whether the byte at offset 60 of the client is non-zero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool iow(TClient* self)
    {
        return *(byte*)(unchecked((nint)self + 60)) != 0;
    }

    /// <summary>
    /// Treats param as a TClient, runs ipa on it and returns 0; ipb does the same with ipc.
    /// </summary>
    internal static unsafe uint ioz(void* param)
    {
        TClient* ptr = (TClient*)param;
        Module1.ipa(ptr);
        return 0U;
    }

    internal static unsafe uint ipb(void* param)
    {
        TClient* ptr = (TClient*)param;
        Module1.ipc(ptr);
        return 0U;
    }

    /// <summary>
    /// Zeroes the short at offset 0 and the int at offset 4; bytes 2 and 3 are not written.
    /// </summary>
    internal static unsafe s_t_field* ConstructTechField(s_t_field* self)
    {
        *(short*)self = 0;
        *(int*)(unchecked((nint)self + 4)) = 0;
        return self;
    }

    internal static unsafe void DestroyTechMessageFactory(TechMessageFactory* self)
    {
        Module1.dhm((std.ext_string*)(unchecked((nint)self + 4)));
    }

    /// <summary>
    /// srcId is kept in the first 4 bytes. DestroyTechMessageFactory destroys the string stored at +4.
    /// </summary>
    internal static unsafe void ConstructTechMessageFactory(TechMessageFactory* self, int srcId)
    {
        *(int*)self = srcId;
    }

    /// <summary>
    /// Appends sz bytes from chars at buffer + *pos, advances *pos by sz and returns the new
    /// position. Example: *pos 10 and sz 5 fill bytes 10 to 14 and return 15. A null buffer or
    /// chars, or sz 0, copies nothing and returns *pos unchanged, so the result is always the
    /// current write position.
    /// </summary>
    internal static unsafe int TechPutChars(TechMessageFactory* self, byte* buffer, uint* pos, sbyte* chars, ushort sz)
    {
        int result;
        if (buffer != null && chars != null && unchecked(sz != 0))
        {
            void* dst = (void*)(unchecked((nint)buffer + *(int*)pos));
            void* src = (void*)chars;
            uint num = (uint)sz;
            Module1.memcpy(dst, src, num);
            *(int*)pos = *(int*)pos + unchecked((int)sz);
            result = *(int*)pos;
        }
        else
        {
            result = *(int*)pos;
        }
        return result;
    }

    /// <summary>
    /// Reads sz_chars bytes from buffer + *pos into chars and advances *pos; returns the count
    /// read, or -1 with *pos unchanged when buffer or chars is null, sz is 0 or the read would run
    /// past sz.
    /// </summary>
    internal static unsafe int TechGetChars(TechMessageFactory* self, byte* buffer, uint sz, uint* pos, sbyte* chars, ushort sz_chars)
    {
        int result;
        // The end must not pass sz. With sz = 10 and pos = 4, a length of 6 is copied (10 <= 10),
        // while a length of 7 gives -1.
        if (buffer != null && unchecked(sz != 0U) && chars != null && unchecked((uint)(*(int*)pos + (int)sz_chars)) <= sz)
        {
            void* dst = (void*)chars;
            void* src = (void*)(unchecked((nint)buffer + *(int*)pos));
            uint num = (uint)sz_chars;
            Module1.memcpy(dst, src, num);
            *(int*)pos = *(int*)pos + unchecked((int)sz_chars);
            // A zero sz_chars that passes the checks copies nothing and returns 0, which stays
            // distinct from the -1 failure.
            result = (int)sz_chars;
        }
        else
        {
            result = -1;
        }
        return result;
    }

    /// <summary>
    /// Appends the pointer held at _Val to a vector of s_t_field pointers, calling itb with 1 first
    /// when the position from jes equals the one from gqe. When itc reports true for _Val, the
    /// source is kept as an index from the start and re-formed after any growth.
    /// </summary>
    internal static unsafe void FieldVectorPushBack(std.nt* self, s_t_field** _Val)
    {
        if (Module1.itc(self, Module1.itr(_Val)))
        {
            // Index of _Val in elements: the byte offset from the first element shifted right by
            // 2, since each element is 4 bytes; _Val 12 bytes past the start gives index 3.
            uint num = (uint)(unchecked((nint)Module1.itr(_Val) - *(int*)Module1.jet((std.nu*)self)) >> 2);
            if (unchecked(*(int*)Module1.jes((std.nu*)self) == *(int*)Module1.gqe((std.nu*)self)))
            {
                Module1.itb(self, 1U);
            }
            Module1.ita(self, *Module1.jes((std.nu*)self), *Module1.jes((std.nu*)self));
            // The source address is rebuilt from the start pointer read again after itb, so index
            // 3 becomes start + 12 in whatever storage the vector holds now.
            Module1.its(Module1.gqf((std.nu*)self), *Module1.jes((std.nu*)self), (s_t_field**)(*(int*)Module1.jet((std.nu*)self) + (int)(num * 4U)));
            // The end position advances by 4 bytes, one pointer, after the element is constructed.
            s_t_field*** ptr = (s_t_field***)Module1.jes((std.nu*)self);
            *(int*)ptr += 4;
        }
        else
        {
            // When itc reports false, _Val is used directly as the source after the same capacity
            // check.
            if (unchecked(*(int*)Module1.jes((std.nu*)self) == *(int*)Module1.gqe((std.nu*)self)))
            {
                Module1.itb(self, 1U);
            }
            Module1.ita(self, *Module1.jes((std.nu*)self), *Module1.jes((std.nu*)self));
            Module1.itt(Module1.gqf((std.nu*)self), *Module1.jes((std.nu*)self), _Val);
            s_t_field*** ptr2 = (s_t_field***)Module1.jes((std.nu*)self);
            *(int*)ptr2 += 4;
        }
    }
}
