/*
 * Implements the low-level helpers behind several native-layout containers and a few C-string
 * utilities. The containers are vectors of X52ProPage, DeviceInstance and string pointers, lists
 * of strings and scalars, and string-keyed tree maps, all reached through raw 32-bit offsets. Word
 * 0 of a container is copied into iterators as their owner. Vectors keep their first, last and
 * capacity-end pointers at offsets 12, 16 and 20, lists keep their head node at 20, and maps keep
 * theirs at 24. An iterator is two words, the owner at 0 and the position at 4. Constructors and
 * comparisons call _invalid_parameter_noinfo when a position lies outside the container or two
 * iterators have different owners. Fill and copy helpers treat each element as one 4-byte word.
 */
using System.Runtime.InteropServices;

  internal unsafe partial class Module1
  {
    /// <summary>
    /// Builds an iterator into an X52ProPage pointer vector. The owner word is cleared first, so
    /// the iterator stays unowned until the bounds check has passed.
    /// </summary>
    internal static std.X52ProPageVectorIterator* InitX52ProPageIterator(std.X52ProPageVectorIterator* iterator, X52ProPage** _Ptr, std._Container_base_aux* _Pvector)
    {
      *(int*)iterator = 0;
      // The position must lie in the inclusive range from the vector's first element (offset 12)
      // to its last (offset 16). Equal to last is allowed, because that is the end position.
      if (_Pvector == null || (uint)*(int*)((nint)_Pvector + 12) > (uint)_Ptr || !((uint)_Ptr <= (uint)*(int*)((nint)_Pvector + 16)))
        _invalid_parameter_noinfo();
      *(int*)iterator = *(int*)_Pvector;
      *(int*)((nint)iterator + 4) = (int)_Ptr;
      return iterator;
    }

    /// <summary>
    /// Returns the element count between two iterators, positive when iterator is past _Right.
    /// </summary>
    internal static int X52ProPageIteratorDistance(std.X52ProPageVectorConstIterator* iterator, std.X52ProPageVectorConstIterator* _Right)
    {
      // The left iterator must have an owner, and it must have the same owner as _Right. Iterators
      // from different containers cannot be subtracted.
      if (( ((byte)((*(uint*)iterator != 0) ? byte.MaxValue : 0)) == 0 || *(int*)iterator != *(int*)_Right ))
        _invalid_parameter_noinfo();
      // Converts the byte difference into a count of 4-byte slots. For example, 0x1010 minus
      // 0x1000 is 16 bytes, and 16 >> 2 gives 4 elements.
      return *(int*)((nint)iterator + 4) - *(int*)((nint)_Right + 4) >> 2;
    }

    internal static uint IntAllocatorMaxSize(std.IntAllocator* allocator)
    {
      // 1073741823 is uint.MaxValue divided by 4, rounded down, which is the most 4-byte elements
      // a 32-bit size can address. The ternary always returns limit because limit is nonzero.
      uint limit = 1073741823u;
      return 0u < limit ? limit : 1u;
    }

    internal static uint DeviceAllocatorMaxSize(std.DeviceAllocator* allocator)
    {
      uint limit = 1073741823u;
      return 0u < limit ? limit : 1u;
    }

    /// <summary>
    /// Returns the address of the node's color byte at offset 44. In these map nodes it sits just
    /// before the nil flag at offset 45 that StringScalarMapCEraseSubtree tests.
    /// </summary>
    internal static sbyte* GetStringScalarMapCNodeColor(std.StringScalarMapCNodeBase._Node* _Pnode)
    {
      return (sbyte*)((nint)_Pnode + 44);
    }

    /// <summary>
    /// 134217727 is uint.MaxValue divided by 32, rounded down. Since that is nonzero, the ternary
    /// never takes the 1u branch.
    /// </summary>
    internal static uint StringScalarMapCMaxSize(std.StringScalarMapC* map)
    {
      uint limit = 134217727u;
      return 0u < limit ? limit : 1u;
    }

    /// <summary>
    /// Reads the head node pointer stored at offset 24. A node's left link is at offset 0, so the
    /// head pointer is also the address of that link, and the link holds the leftmost node.
    /// </summary>
    internal static std.StringScalarMapCNodeBase._Node** StringScalarMapCLeftmost(std.StringScalarMapC* map)
    {
      return (std.StringScalarMapCNodeBase._Node**)*(int*)((nint)map + 24);
    }

    internal static uint X52ProPageVectorMaxSize(std.X52ProPageVector* vector)
    {
      uint limit = 1073741823u;
      return 0u < limit ? limit : 1u;
    }

    /// <summary>
    /// Leaves the range untouched and releases nothing. The stored elements are plain pointers
    /// whose storage is freed separately through X52ProPageAllocatorDeallocate.
    /// </summary>
    internal static void DestroyX52ProPageVectorElements(std.X52ProPageVector* vector, X52ProPage** _First, X52ProPage** _Last)
    {
    }

    /// <summary>
    /// Frees the whole block with delete. count is not used, so _Ptr must be the start of a block
    /// from X52ProPageAllocatorAllocate.
    /// </summary>
    internal static void X52ProPageAllocatorDeallocate(std.X52ProPageAllocator* allocator, X52ProPage** _Ptr, uint count)
    {
      delete(_Ptr);
    }

    internal static X52ProPage** X52ProPageAllocatorAllocate(std.X52ProPageAllocator* allocator, uint _Count)
    {
      return AllocateRawX52ProPagePointers(_Count, 0);
    }

    /// <summary>
    /// Advances in place through the const-iterator routine, which shares the same two-word layout,
    /// then returns the same iterator so calls can be chained.
    /// </summary>
    internal static std.StringScalarMapC.iterator* StringScalarMapCIteratorIncrement(std.StringScalarMapC.iterator* iterator)
    {
      MoveStringScalarMapCConstIteratorNext((std.StringScalarMapC.const_iterator*)iterator);
      return iterator;
    }

    /// <summary>
    /// Moves the iterator _Off slots forward, or backward when _Off is negative, using the shared
    /// pointer-vector routine. It returns the same iterator.
    /// </summary>
    internal static std.X52ProPageVectorIterator* AdvanceX52ProPageIterator(std.X52ProPageVectorIterator* iterator, int _Off)
    {
      AdvancePointerVectorIterator((std.X52ProPageVectorConstIterator*)iterator, _Off);
      return iterator;
    }

    /// <summary>
    /// This const variant uses the same construction and the same inclusive [first, last] bounds
    /// check as InitX52ProPageIterator.
    /// </summary>
    internal static std.X52ProPageVectorConstIterator* InitX52ProPageConstIterator(std.X52ProPageVectorConstIterator* iterator, X52ProPage** _Ptr, std._Container_base_aux* _Pvector)
    {
      *(int*)iterator = 0;
      if (_Pvector == null || (uint)*(int*)((nint)_Pvector + 12) > (uint)_Ptr || !((uint)_Ptr <= (uint)*(int*)((nint)_Pvector + 16)))
        _invalid_parameter_noinfo();
      *(int*)iterator = *(int*)_Pvector;
      *(int*)((nint)iterator + 4) = (int)_Ptr;
      return iterator;
    }

    /// <summary>
    /// Lays out an int tree node. The left, parent and right links are at offsets 0, 4 and 8, the
    /// value is copied to offset 12, and the color is at 16. Offset 17 is set to 0, marking the
    /// node as a real node rather than the nil sentinel.
    /// </summary>
    internal static std.IntTreeNodeBase._Node* InitIntTreeNode(
      std.IntTreeNodeBase._Node* node,
      std.IntTreeNodeBase._Node* _Larg,
      std.IntTreeNodeBase._Node* _Parg,
      std.IntTreeNodeBase._Node* _Rarg,
      int* _Val,
      sbyte _Carg)
    {
      *(int*)node = (int)_Larg;
      *(int*)((nint)node + 4) = (int)_Parg;
      *(int*)((nint)node + 8) = (int)_Rarg;
      *(int*)((nint)node + 12) = *_Val;
      *(sbyte*)((nint)node + 16) = _Carg;
      *(sbyte*)((nint)node + 17) = 0;
      return node;
    }

    /// <summary>
    /// Zeroes the owner word so the iterator no longer refers to any container. The equality and
    /// distance checks reject an iterator in this state.
    /// </summary>
    internal static std.X52ProPageIteratorBaseA* ClearOwner(std.X52ProPageIteratorBaseA* iterator)
    {
      *(int*)iterator = 0;
      return iterator;
    }

    internal static std.X52ProPageIteratorBaseB* ClearOwner(std.X52ProPageIteratorBaseB* iterator)
    {
      *(int*)iterator = 0;
      return iterator;
    }

    /// <summary>
    /// Frees every node below and including _Rootnode, stopping at nodes whose flag at offset 45 is
    /// nonzero (the nil sentinel). The right subtree at offset 8 is handled recursively and the
    /// left chain at offset 0 iteratively, so recursion depth follows right links only.
    /// </summary>
    internal static void StringScalarMapAEraseSubtree(std.StringScalarMapA* map, std.StringScalarMapANodeBase._Node* _Rootnode)
    {
      for (std.StringScalarMapANodeBase._Node* next = _Rootnode; *(sbyte*)((nint)next + 45) == 0; _Rootnode = next)
      {
        // The right subtree is erased before the current node is freed, because the node's right
        // link cannot be read once the node has been deleted.
        StringScalarMapAEraseSubtree(map, (std.StringScalarMapANodeBase._Node*)*(int*)((nint)next + 8));
        // The left link is saved before the delete, and the loop moves on to it through _Rootnode
        // = next.
        next = (std.StringScalarMapANodeBase._Node*)*(int*)next;
        // The key string at offset 12 is released with TidyString before the node memory goes, so
        // its buffer is freed too.
        std.StringScalarPairA* value = (std.StringScalarPairA*)((nint)_Rootnode + 12);
        TidyString((std.basic_string*)value);
        delete(_Rootnode);
      }
    }

    /// <summary>
    /// Stores one link value into the slot at _Ptr. A null slot is skipped rather than written.
    /// </summary>
    internal static void StringScalarMapALinkAllocatorConstruct(std.StringScalarMapANodePtrAllocator* allocator, std.StringScalarMapANodeBase._Node** _Ptr, std.StringScalarMapANodeBase._Node** _Val)
    {
      std.StringScalarMapANodeBase._Node** _Ptr1 = _Ptr;
      if (_Ptr1 != null)
        *(int*)_Ptr1 = *(int*)_Val;
    }

    /// <summary>
    /// Follows the same traversal as StringScalarMapAEraseSubtree. The right subtree is erased
    /// recursively, the left chain is walked in the loop, and each key string is tidied before its
    /// node is deleted.
    /// </summary>
    internal static void StringScalarMapCEraseSubtree(std.StringScalarMapC* map, std.StringScalarMapCNodeBase._Node* _Rootnode)
    {
      for (std.StringScalarMapCNodeBase._Node* next = _Rootnode; *(sbyte*)((nint)next + 45) == 0; _Rootnode = next)
      {
        StringScalarMapCEraseSubtree(map, (std.StringScalarMapCNodeBase._Node*)*(int*)((nint)next + 8));
        next = (std.StringScalarMapCNodeBase._Node*)*(int*)next;
        std.StringScalarPairC* value = (std.StringScalarPairC*)((nint)_Rootnode + 12);
        TidyString((std.basic_string*)value);
        delete(_Rootnode);
      }
    }

    internal static uint StringScalarMapCValueAllocatorMaxSize(std.StringScalarPairCAllocator* allocator)
    {
      uint limit = 134217727u;
      return 0u < limit ? limit : 1u;
    }

    /// <summary>
    /// Gets raw node memory for _Count nodes. Nothing is initialized, so links, value and flags
    /// must be set afterwards.
    /// </summary>
    internal static std.StringScalarMapCNodeBase._Node* StringScalarMapCNodeAllocatorAllocate(std.StringScalarMapCNodeAllocator* allocator, uint _Count)
    {
      return AllocateRawStringScalarMapNodes(_Count, 0);
    }

    /// <summary>
    /// Tears down only the key string stored at offset 12. The node memory stays allocated for the
    /// caller to free.
    /// </summary>
    internal static void StringScalarMapCNodeAllocatorDestroy(std.StringScalarMapCNodeAllocator* allocator, std.StringScalarMapCNodeBase._Node* _Ptr)
    {
      std.StringScalarPairC* a1 = (std.StringScalarPairC*)((nint)_Ptr + 12);
      TidyString((std.basic_string*)a1);
    }

    internal static void StringScalarMapCLinkAllocatorConstruct(std.StringScalarMapCNodePtrAllocator* allocator, std.StringScalarMapCNodeBase._Node** _Ptr, std.StringScalarMapCNodeBase._Node** _Val)
    {
      std.StringScalarMapCNodeBase._Node** _Ptr1 = _Ptr;
      if (_Ptr1 != null)
        *(int*)_Ptr1 = *(int*)_Val;
    }

    internal static uint X52ProPageAllocatorMaxSize(std.X52ProPageAllocator* allocator)
    {
      uint limit = 1073741823u;
      return 0u < limit ? limit : 1u;
    }

    /// <summary>
    /// Does nothing: DeviceInstance pointers need no per-element teardown.
    /// </summary>
    internal static void DestroyDeviceRange(
      DeviceInstance** _First,
      DeviceInstance** _Last,
      std.DeviceAllocator* _Al)
    {
    }

    /// <summary>
    /// Writes the one pointer value held in *_Val into every slot of the half-open range. An empty
    /// range, where _First equals _Last, writes nothing.
    /// </summary>
    internal static void FillDeviceRange(DeviceInstance** _First, DeviceInstance** _Last, DeviceInstance** _Val)
    {
      while (_First != _Last)
        *(int*)_First++ = *(int*)_Val;
    }

    /// <summary>
    /// Returns the same allocator unchanged. The other allocator is never read, so converting
    /// between these allocator types carries no state.
    /// </summary>
    internal static std.AuxContAllocator* RebindAllocator(std.AuxContAllocator* allocator, std.DeviceAllocator* other)
    {
      return allocator;
    }

    /// <summary>
    /// Empty: a link slot holds only a node pointer, so destroying it needs no work.
    /// </summary>
    internal static void DestroyStringScalarMapALink(std.StringScalarMapANodeBase._Node** _Ptr)
    {
    }

    internal static void DestroyStringScalarMapCLink(std.StringScalarMapCNodeBase._Node** _Ptr)
    {
    }

    internal static void FillX52ProPageRange(X52ProPage** _First, X52ProPage** _Last, X52ProPage** _Val)
    {
      while (_First != _Last)
        *(int*)_First++ = *(int*)_Val;
    }

    internal static std.StringScalarMapANodePtrAllocator* ToStringScalarMapALinkAllocator(std.StringScalarMapANodePtrAllocator* allocator, std.StringScalarPairAAllocator* other)
    {
      return allocator;
    }

    internal static std.StringScalarMapCNodePtrAllocator* ToStringScalarMapCLinkAllocator(std.StringScalarMapCNodePtrAllocator* allocator, std.StringScalarPairCAllocator* other)
    {
      return allocator;
    }

    internal static void DestroyX52ProPageRange(
      X52ProPage** _First,
      X52ProPage** _Last,
      std.X52ProPageAllocator* _Al)
    {
    }

    internal static std.StringScalarMapANodeAllocator* ToStringScalarMapANodeAllocator(std.StringScalarMapANodeAllocator* allocator, std.StringScalarPairAAllocator* other)
    {
      return allocator;
    }

    /// <summary>
    /// Copies the pointer in *_Val into the slot. A null slot returns without writing.
    /// </summary>
    internal static void ConstructStringScalarMapALink(std.StringScalarMapANodeBase._Node** _Ptr, std.StringScalarMapANodeBase._Node** _Val)
    {
      std.StringScalarMapANodeBase._Node** _Ptr1 = _Ptr;
      if (_Ptr1 == null)
        return;
      *(int*)_Ptr1 = *(int*)_Val;
    }

    internal static std.StringScalarMapCNodeAllocator* ToStringScalarMapCNodeAllocator(std.StringScalarMapCNodeAllocator* allocator, std.StringScalarPairCAllocator* other)
    {
      return allocator;
    }

    /// <summary>
    /// Releases the node's key string at offset 12 but keeps the node memory.
    /// </summary>
    internal static void DestroyStringScalarMapCNode(std.StringScalarMapCNodeBase._Node* _Ptr)
    {
      std.StringScalarPairC* a = (std.StringScalarPairC*)((nint)_Ptr + 12);
      TidyString((std.basic_string*)a);
    }

    internal static void ConstructStringScalarMapCLink(std.StringScalarMapCNodeBase._Node** _Ptr, std.StringScalarMapCNodeBase._Node** _Val)
    {
      std.StringScalarMapCNodeBase._Node** _Ptr1 = _Ptr;
      if (_Ptr1 == null)
        return;
      *(int*)_Ptr1 = *(int*)_Val;
    }

    internal static std.AuxContAllocator* RebindAllocator(std.AuxContAllocator* allocator, std.StringScalarPairAAllocator* other)
    {
      return allocator;
    }

    internal static std.AuxContAllocator* RebindAllocator(std.AuxContAllocator* allocator, std.StringScalarPairCAllocator* other)
    {
      return allocator;
    }

    /// <summary>
    /// Always destroys the key string. The node memory is freed only when bit 0 of flags is set, so
    /// flags 0 gives destruction in place and flags 1 gives destruction and release. The node
    /// pointer is returned either way.
    /// </summary>
    internal static void* StringScalarMapCNodeScalarDelete(std.StringScalarMapCNodeBase._Node* node, uint flags)
    {
      std.StringScalarPairC* a1 = (std.StringScalarPairC*)((nint)node + 12);
      TidyString((std.basic_string*)a1);
      if ((flags & 1u) != 0u)
        delete(node);
      return node;
    }

    internal static void StringScalarMapCNodeDestruct(std.StringScalarMapCNodeBase._Node* node)
    {
      std.StringScalarPairC* a1 = (std.StringScalarPairC*)((nint)node + 12);
      TidyString((std.basic_string*)a1);
    }

    /// <summary>
    /// Unwraps an iterator that is already a raw pointer by returning the pointer it holds.
    /// </summary>
    internal static DeviceInstance** DeviceCheckedBase(DeviceInstance*** _It)
    {
      return *_It;
    }

    /// <summary>
    /// Returns the caller-supplied tag, so the pointer-pair overload of the later helpers is chosen
    /// as random access.
    /// </summary>
    internal static std.random_access_iterator_tag* DeviceIteratorPairCategory(
      std.random_access_iterator_tag* categoryTag,
      DeviceInstance*** instance,
      DeviceInstance*** c)
    {
      return categoryTag;
    }

    /// <summary>
    /// Returns a tag value whose type selects the overloads that move elements as plain 4-byte
    /// words.
    /// </summary>
    internal static std._Scalar_ptr_iterator_tag DevicePointerCategory(
      DeviceInstance*** instance,
      DeviceInstance*** other)
    {
      return default(std._Scalar_ptr_iterator_tag);
    }

    /// <summary>
    /// Copies [_First, _Last) to _Dest and returns one past the last written slot. memmove_s also
    /// handles overlapping ranges.
    /// </summary>
    internal static DeviceInstance** CopyDeviceRange(
      DeviceInstance** _First,
      DeviceInstance** _Last,
      DeviceInstance** _Dest,
      std.random_access_iterator_tag categoryTag,
      std._Scalar_ptr_iterator_tag ptrTag,
      std._Range_checked_iterator_tag checkedTag)
    {
      // Slot count from the byte distance. For example, 12 bytes >> 2 gives 3 slots, so the result
      // is _Dest + 12 bytes.
      int count = (int)((nint)_Last - (nint)_First >> 2);
      DeviceInstance** end = (DeviceInstance**)((nint)_Dest + count * 4);
      // The guard skips memmove_s for empty or reversed ranges, whose count is zero or negative.
      if (count > 0)
        memmove_s(_Dest, (uint)(count * 4), _First, (uint)(count * 4));
      return end;
    }

    internal static void DestroyDeviceRange(
      DeviceInstance** _First,
      DeviceInstance** _Last,
      std.DeviceAllocator* _Al,
      std._Scalar_ptr_iterator_tag ptrTag)
    {
    }

    /// <summary>
    /// Forwards to UncheckedFillDevices. The allocator and tags only pick this overload and are not
    /// read.
    /// </summary>
    internal static void UninitializedFillDevices(
      DeviceInstance** _First,
      uint _Count,
      DeviceInstance** _Val,
      std.DeviceAllocator* allocator,
      std._Scalar_ptr_iterator_tag ptrTag,
      std._Range_checked_iterator_tag checkedTag)
    {
      UncheckedFillDevices(_First, _Count, _Val);
    }

    internal static std._Scalar_ptr_iterator_tag X52ProPagePointerCategory(
      X52ProPage*** first,
      X52ProPage*** last)
    {
      return default(std._Scalar_ptr_iterator_tag);
    }

    internal static void UninitializedFillX52ProPages(
      X52ProPage** _First,
      uint _Count,
      X52ProPage** _Val,
      std.X52ProPageAllocator* allocator,
      std._Scalar_ptr_iterator_tag ptrTag,
      std._Range_checked_iterator_tag checkedTag)
    {
      UncheckedFillX52ProPages(_First, _Count, _Val);
    }

    /// <summary>
    /// Uses the same half-open fill as FillDeviceRange: every slot gets the pointer in *_Val.
    /// </summary>
    internal static void FillDeviceRangeImpl(
      DeviceInstance** _First,
      DeviceInstance** _Last,
      DeviceInstance** _Val)
    {
      while (_First != _Last)
        *(int*)_First++ = *(int*)_Val;
    }

    /// <summary>
    /// Returns the tag that makes the uninitialized-move overloads fall back to copying.
    /// </summary>
    internal static std._Undefined_move_tag DeviceMoveCategory(DeviceInstance*** instance)
    {
      return default(std._Undefined_move_tag);
    }

    internal static X52ProPage** X52ProPageCheckedBase(X52ProPage*** _It)
    {
      return *_It;
    }

    internal static void FillX52ProPageRangeImpl(
      X52ProPage** _First,
      X52ProPage** _Last,
      X52ProPage** _Val)
    {
      while (_First != _Last)
        *(int*)_First++ = *(int*)_Val;
    }

    internal static std.random_access_iterator_tag* X52ProPageIteratorPairCategory(
      std.random_access_iterator_tag* categoryTag,
      X52ProPage*** b,
      X52ProPage*** c)
    {
      return categoryTag;
    }

    internal static std._Undefined_move_tag X52ProPageMoveCategory(X52ProPage*** iterator)
    {
      return default(std._Undefined_move_tag);
    }

    internal static void DestroyX52ProPageRange(
      X52ProPage** _First,
      X52ProPage** _Last,
      std.X52ProPageAllocator* _Al,
      std._Scalar_ptr_iterator_tag ptrTag)
    {
    }

    internal static DeviceInstance** DeviceCheckedBase(
      DeviceInstance*** _It,
      std._Unchanged_checked_iterator_base_type_tag baseTag)
    {
      return *_It;
    }

    /// <summary>
    /// For this move tag a move is a plain copy, delegated to UncheckedUninitializedCopyDevices.
    /// The source range keeps its values.
    /// </summary>
    internal static DeviceInstance** UninitializedMoveDevices(
      DeviceInstance** _First,
      DeviceInstance** _Last,
      DeviceInstance** _Dest,
      std.DeviceAllocator* _Al,
      std._Undefined_move_tag moveTag,
      std._Range_checked_iterator_tag checkedTag)
    {
      return UncheckedUninitializedCopyDevices(_First, _Last, _Dest, _Al);
    }

    /// <summary>
    /// _Dest marks the end of the destination, and the block is copied so that it ends there.
    /// Returns the new start of the destination block.
    /// </summary>
    internal static DeviceInstance** CopyBackwardDevices(
      DeviceInstance** _First,
      DeviceInstance** _Last,
      DeviceInstance** _Dest,
      std.random_access_iterator_tag categoryTag,
      std._Scalar_ptr_iterator_tag ptrTag,
      std._Range_checked_iterator_tag checkedTag)
    {
      int count = (int)((nint)_Last - (nint)_First >> 2);
      // The start is found by stepping back from _Dest. For example, 3 slots with _Dest at 0x2010
      // give a start of 0x2010 - 12 = 0x2004.
      DeviceInstance** start = (DeviceInstance**)((nint)_Dest - count * 4);
      if (count > 0)
        memmove_s(start, (uint)(count * 4), _First, (uint)(count * 4));
      return start;
    }

    internal static X52ProPage** UninitializedMoveX52ProPages(
      X52ProPage** _First,
      X52ProPage** _Last,
      X52ProPage** _Dest,
      std.X52ProPageAllocator* _Al,
      std._Undefined_move_tag moveTag,
      std._Range_checked_iterator_tag checkedTag)
    {
      return UncheckedUninitializedCopyX52ProPages(_First, _Last, _Dest, _Al);
    }

    internal static X52ProPage** X52ProPageCheckedBase(
      X52ProPage*** _It,
      std._Unchanged_checked_iterator_base_type_tag baseTag)
    {
      return *_It;
    }

    /// <summary>
    /// The backward copy for X52ProPage pointers follows the same steps as CopyBackwardDevices: the
    /// destination ends at _Dest and the function returns its start.
    /// </summary>
    internal static X52ProPage** CopyBackwardX52ProPages(
      X52ProPage** _First,
      X52ProPage** _Last,
      X52ProPage** _Dest,
      std.random_access_iterator_tag categoryTag,
      std._Scalar_ptr_iterator_tag ptrTag,
      std._Range_checked_iterator_tag checkedTag)
    {
      int count = (int)((nint)_Last - (nint)_First >> 2);
      X52ProPage** start = (X52ProPage**)((nint)_Dest - count * 4);
      if (count > 0)
        memmove_s(start, (uint)(count * 4), _First, (uint)(count * 4));
      return start;
    }

    internal static std.random_access_iterator_tag* DeviceIteratorCategory(
      std.random_access_iterator_tag* categoryTag,
      DeviceInstance*** instance)
    {
      return categoryTag;
    }

    internal static std.random_access_iterator_tag* X52ProPageIteratorCategory(
      std.random_access_iterator_tag* categoryTag,
      X52ProPage*** b)
    {
      return categoryTag;
    }

    /// <summary>
    /// Writes *_Val into _Count slots from _First, counted rather than bounded by an end pointer. A
    /// count of 0 writes nothing.
    /// </summary>
    internal static void FillDevices(DeviceInstance** _First, uint _Count, DeviceInstance** _Val, std._Range_checked_iterator_tag checkedTag)
    {
      while (_Count > 0U)
      {
        *(int*)_First++ = *(int*)_Val;
        --_Count;
      }
    }

    internal static void FillX52ProPages(
      X52ProPage** _First,
      uint _Count,
      X52ProPage** _Val,
      std._Range_checked_iterator_tag checkedTag)
    {
      while (_Count > 0U)
      {
        *(int*)_First++ = *(int*)_Val;
        --_Count;
      }
    }

    /// <summary>
    /// Copies into raw destination storage. Pointer elements need no construction, so a single
    /// memmove_s replaces per-element copies. Returns _Dest advanced by the copied slots.
    /// </summary>
    internal static DeviceInstance** UninitializedCopyDevices(
      DeviceInstance** _First,
      DeviceInstance** _Last,
      DeviceInstance** _Dest,
      std.DeviceAllocator* allocator,
      std._Scalar_ptr_iterator_tag ptrTag,
      std._Range_checked_iterator_tag checkedTag)
    {
      // The slot count is computed as int and then reinterpreted as uint. A reversed range would
      // give a negative int, which becomes a large uint here.
      uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
      DeviceInstance** end = (DeviceInstance**)((nint)_Dest + (int)(count * 4U));
      if (count > 0U)
        memmove_s(_Dest, count * 4U, _First, count * 4U);
      return end;
    }

    internal static X52ProPage** UninitializedCopyX52ProPages(
      X52ProPage** _First,
      X52ProPage** _Last,
      X52ProPage** _Dest,
      std.X52ProPageAllocator* allocator,
      std._Scalar_ptr_iterator_tag ptrTag,
      std._Range_checked_iterator_tag checkedTag)
    {
      uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
      X52ProPage** end = (X52ProPage**)((nint)_Dest + (int)(count * 4U));
      if (count > 0U)
        memmove_s(_Dest, count * 4U, _First, count * 4U);
      return end;
    }

    /// <summary>
    /// Thin wrapper over CrtStrstr: returns a pointer to the first occurrence of _SubStr in _Str,
    /// or null when there is none.
    /// </summary>
    internal static sbyte* strstr(sbyte* _Str, sbyte* _SubStr)
    {
      return CrtStrstr(_Str, _SubStr);
    }

    /// <summary>
    /// Duplicates a string, returning null for null input. The copy is owned by the caller and
    /// released with FreeString.
    /// </summary>
    internal static sbyte* DuplicateString(sbyte* str)
    {
      return str != null ? strdup(str) : (sbyte*) 0;
    }

    /// <summary>
    /// Null is ignored, so callers may pass the unchecked result of DuplicateString.
    /// </summary>
    internal static void FreeString(sbyte* str)
    {
      if (str == null)
        return;
      free(str);
    }

    /// <summary>
    /// Counts occurrences of sub in str; each search starts one character past the last match.
    /// Returns 0 when there is no match.
    /// </summary>
    internal static int CountSubstrings(sbyte* str, sbyte* sub)
    {
      int count = 0;
      while (true)
      {
        str = CrtStrstr(str, sub);
        if (str != null)
        {
          ++count;
          // Advancing only one character lets matches overlap. For example, "aaa" searched for
          // "aa" matches at offsets 0 and 1, giving a count of 2.
          ++str;
        }
        else
          break;
      }
      return count;
    }

    /// <summary>
    /// Parses the string as a decimal integer and treats any nonzero result as true. "2" gives
    /// true, while "0" and "abc" give false, because atoi returns 0 for non-numeric text.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ParseBool(sbyte* str)
    {
      return atoi(str) != 0;
    }

    /// <summary>
    /// Finds search_for in str regardless of case and returns the byte offset of the first match,
    /// or -1. For example, "Hello World" searched for "WORLD" returns 6.
    /// </summary>
    internal static int IndexOfIgnoreCase(sbyte* str, sbyte* search_for)
    {
      // Each string is duplicated so that lowercasing does not change the caller's text. Both
      // copies are freed before returning.
      sbyte* lowerStr = DuplicateString(str);
      sbyte* lowerSearch = DuplicateString(search_for);
      sbyte* strEnd = lowerStr;
      while (*strEnd != 0)
        ++strEnd;
      int strLength = (int)(strEnd - lowerStr);
      int i = 0;
      while (i < strLength)
      {
        // Each lowered character is taken from the original string and written into the copy at
        // the same index, so offsets in the copy match offsets in str.
        lowerStr[i] = (sbyte)tolower(*(sbyte*)((nint)str + i));
        ++i;
      }
      sbyte* searchEnd = search_for;
      while (*searchEnd != 0)
        ++searchEnd;
      int searchLength = (int)(searchEnd - search_for);
      int j = 0;
      while (j < searchLength)
      {
        lowerSearch[j] = (sbyte)tolower(*(sbyte*)((nint)search_for + j));
        ++j;
      }
      // The search runs on the lowered copies. The offset is taken relative to lowerStr, so it is
      // the same as the match position in str.
      sbyte* found = CrtStrstr(lowerStr, lowerSearch);
      int position = -1;
      if (found != null)
        position = (int)(found - lowerStr);
      FreeString(lowerStr);
      FreeString(lowerSearch);
      return position;
    }

    /// <summary>
    /// Orders strings byte by byte as signed chars, like a strict less-than, with null sorting
    /// before every non-null string.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CStringLess(CStr.Less* c, sbyte* a, sbyte* b)
    {
      // When b is null, a cannot be less than it; this also returns false when both are null.
      if (b == null)
        return false;
      if (a == null)
        return true;
      sbyte* right = b;
      sbyte* left = a;
      int comparison = 0;
      while (true)
      {
        sbyte leftChar = *left;
        sbyte rightChar = *right;
        if (leftChar < rightChar)
        {
          comparison = -1;
          break;
        }
        if (leftChar > rightChar)
        {
          comparison = 1;
          break;
        }
        // Reaching the terminator with no difference means the strings are equal, and comparison
        // stays 0.
        if (leftChar == 0)
          break;
        ++left;
        ++right;
      }
      // Only a negative comparison counts as less. For example, "abc" against "abd" stops at 'c' <
      // 'd' and returns true.
      return comparison < 0;
    }

    /// <summary>
    /// Maps characters in place: each character of str that appears in find is replaced by the
    /// character at the same index in replace. For example, find "ab" and replace "xy" turn "abc"
    /// into "xyc".
    /// </summary>
    internal static void TranslateChars(sbyte* str, sbyte* find, sbyte* replace)
    {
      if (str == null || find == null || replace == null)
        return;
      sbyte* findEnd = find;
      while (*findEnd != 0)
        ++findEnd;
      uint findLength = (uint) (int)(findEnd - find);
      sbyte* replaceEnd = replace;
      while (*replaceEnd != 0)
        ++replaceEnd;
      uint replaceLength = (uint) (int)(replaceEnd - replace);
      // When the two tables differ in length there is no one-to-one mapping, so the string is left
      // unchanged.
      if (findLength != replaceLength)
        return;
      for (sbyte* current = str; *current != 0; ++current)
      {
        // strchr returns the first match in find, so if a character appears twice in find, its
        // first position decides the replacement.
        sbyte* found = strchr(find, *current);
        if (found != null)
          *current = replace[found - find];
      }
    }

    /// <summary>
    /// Builds the end iterator of a scalar list. The position is the head sentinel node at offset
    /// 20 and the owner is the list's word 0.
    /// </summary>
    internal static std.ScalarList.iterator* ScalarListEnd(std.ScalarList* list, std.ScalarList.iterator* result)
    {
      std.ScalarListNodeBase._Node* head = (std.ScalarListNodeBase._Node*)*(int*)((nint)list + 20);
      *(int*)result = 0;
      *(int*)((nint)result + 4) = (int)head;
      if (list == null)
        _invalid_parameter_noinfo();
      *(int*)result = *(int*)list;
      return result;
    }

    /// <summary>
    /// Builds the begin iterator from the vector's first pointer at offset 12, checking that it
    /// lies within [first, last].
    /// </summary>
    internal static std.CStringVectorIterator* CStringVectorBegin(std.CStringVector* vector, std.CStringVectorIterator* result)
    {
      sbyte** _Ptr = (sbyte**)*(int*)((nint)vector + 12);
      *(int*)result = 0;
      if (vector == null || (uint)*(int*)((nint)vector + 12) > (uint)_Ptr || !((uint)_Ptr <= (uint)*(int*)((nint)vector + 16)))
        _invalid_parameter_noinfo();
      *(int*)result = *(int*)vector;
      *(int*)((nint)result + 4) = (int)_Ptr;
      return result;
    }

    internal static std.CStringVectorIterator* CStringVectorEnd(std.CStringVector* vector, std.CStringVectorIterator* result)
    {
      // The end iterator uses the last pointer at offset 16, which the inclusive upper bound in
      // the check allows.
      sbyte** _Ptr = (sbyte**)*(int*)((nint)vector + 16);
      *(int*)result = 0;
      if (vector == null || (uint)*(int*)((nint)vector + 12) > (uint)_Ptr || !((uint)_Ptr <= (uint)*(int*)((nint)vector + 16)))
        _invalid_parameter_noinfo();
      *(int*)result = *(int*)vector;
      *(int*)((nint)result + 4) = (int)_Ptr;
      return result;
    }

    internal static sbyte** CStringVectorIteratorValue(std.CStringVectorIterator* iterator)
    {
      return CStringVectorConstIteratorValue((std.CStringVectorConstIterator*)iterator);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CStringVectorIteratorNotEqual(std.CStringVectorConstIterator* iterator, std.CStringVectorConstIterator* _Right)
    {
      return !CStringVectorIteratorEqual(iterator, _Right);
    }

    internal static std.CStringList.iterator* CStringListEnd(std.CStringList* list, std.CStringList.iterator* result)
    {
      std.CStringListNodeBase._Node* head = (std.CStringListNodeBase._Node*)*(int*)((nint)list + 20);
      *(int*)result = 0;
      *(int*)((nint)result + 4) = (int)head;
      if (list == null)
        _invalid_parameter_noinfo();
      *(int*)result = *(int*)list;
      return result;
    }

    internal static sbyte** CStringListIteratorValue(std.CStringList.iterator* iterator)
    {
      return CStringListConstIteratorValue((std.CStringList.const_iterator*)iterator);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CStringListIteratorNotEqual(std.CStringList.const_iterator* iterator, std.CStringList.const_iterator* _Right)
    {
      return !CStringListIteratorEqual(iterator, _Right);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ScalarListIteratorNotEqual(std.ScalarList.const_iterator* iterator, std.ScalarList.const_iterator* _Right)
    {
      return !ScalarListIteratorEqual(iterator, _Right);
    }

    internal static std.ScalarList.const_iterator* ScalarListEnd(std.ScalarList* list, std.ScalarList.const_iterator* result)
    {
      std.ScalarListNodeBase._Node* head = (std.ScalarListNodeBase._Node*)*(int*)((nint)list + 20);
      *(int*)result = 0;
      *(int*)((nint)result + 4) = (int)head;
      if (list == null)
        _invalid_parameter_noinfo();
      *(int*)result = *(int*)list;
      return result;
    }

    /// <summary>
    /// Frees the element block at offset 12, if there is one, and resets first, last and
    /// capacity-end to null, leaving an empty vector.
    /// </summary>
    internal static void CStringVectorTidy(std.CStringVector* vector)
    {
      if (*(int*)((nint)vector + 12) != 0)
        delete((void*)*(int*)((nint)vector + 12));
      *(int*)((nint)vector + 12) = 0;
      *(int*)((nint)vector + 16) = 0;
      *(int*)((nint)vector + 20) = 0;
    }

    internal static std.CStringVectorIterator* InitCStringVectorIterator(std.CStringVectorIterator* iterator, sbyte** _Ptr, std._Container_base_aux* _Pvector)
    {
      *(int*)iterator = 0;
      if (_Pvector == null || (uint)*(int*)((nint)_Pvector + 12) > (uint)_Ptr || !((uint)_Ptr <= (uint)*(int*)((nint)_Pvector + 16)))
        _invalid_parameter_noinfo();
      *(int*)iterator = *(int*)_Pvector;
      *(int*)((nint)iterator + 4) = (int)_Ptr;
      return iterator;
    }

    internal static std.CStringVectorIterator* CStringVectorIteratorIncrement(std.CStringVectorIterator* iterator)
    {
      MoveCStringVectorConstIteratorNext((std.CStringVectorConstIterator*)iterator);
      return iterator;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CStringVectorIteratorEqual(std.CStringVectorConstIterator* iterator, std.CStringVectorConstIterator* _Right)
    {
      if (( ((byte)((*(uint*)iterator != 0) ? byte.MaxValue : 0)) == 0 || *(int*)iterator != *(int*)_Right ))
        _invalid_parameter_noinfo();
      return *(int*)((nint)iterator + 4) == *(int*)((nint)_Right + 4);
    }

    /// <summary>
    /// A node's next link is at offset 0, so the node pointer itself is the address of that link.
    /// </summary>
    internal static std.CStringListNodeBase._Node** CStringListNextNode(std.CStringListNodeBase._Node* _Pnode)
    {
      return (std.CStringListNodeBase._Node**)_Pnode;
    }

    /// <summary>
    /// Clears the elements before freeing the head sentinel at offset 20. The list holds a null
    /// head afterwards and needs a new sentinel before reuse.
    /// </summary>
    internal static void CStringListTidy(std.CStringList* list)
    {
      ClearCStringList(list);
      delete((void*)*(int*)((nint)list + 20));
      *(int*)((nint)list + 20) = 0;
    }

    /// <summary>
    /// The node is stored before the owner is checked. A null list calls _invalid_parameter_noinfo
    /// and then continues, writing the owner from word 0.
    /// </summary>
    internal static std.CStringList.iterator* InitCStringListIterator(std.CStringList.iterator* iterator, std.CStringListNodeBase._Node* _Pnode, std.CStringList* _Plist)
    {
      *(int*)iterator = 0;
      *(int*)((nint)iterator + 4) = (int)_Pnode;
      if (_Plist == null)
        _invalid_parameter_noinfo();
      *(int*)iterator = *(int*)_Plist;
      return iterator;
    }

    internal static std.CStringList.iterator* CStringListIteratorIncrement(std.CStringList.iterator* iterator)
    {
      MoveCStringListConstIteratorNext((std.CStringList.const_iterator*)iterator);
      return iterator;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CStringListIteratorEqual(std.CStringList.const_iterator* iterator, std.CStringList.const_iterator* _Right)
    {
      // Comparison requires a nonzero owner that is the same for both iterators. The result then
      // depends only on the node pointers at offset 4.
      if (( ((byte)((*(uint*)iterator != 0) ? byte.MaxValue : 0)) == 0 || *(int*)iterator != *(int*)_Right ))
        _invalid_parameter_noinfo();
      return *(int*)((nint)iterator + 4) == *(int*)((nint)_Right + 4);
    }

    internal static std.ScalarList.iterator* ScalarListIteratorIncrement(std.ScalarList.iterator* iterator)
    {
      MoveScalarListConstIteratorNext((std.ScalarList.const_iterator*)iterator);
      return iterator;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ScalarListIteratorEqual(std.ScalarList.const_iterator* iterator, std.ScalarList.const_iterator* _Right)
    {
      if (( ((byte)((*(uint*)iterator != 0) ? byte.MaxValue : 0)) == 0 || *(int*)iterator != *(int*)_Right ))
        _invalid_parameter_noinfo();
      return *(int*)((nint)iterator + 4) == *(int*)((nint)_Right + 4);
    }

    /// <summary>
    /// Returns uninitialized memory for _Count list nodes. The links and value must be filled in
    /// before the nodes are put into a list.
    /// </summary>
    internal static std.ScalarListNodeBase._Node* ScalarListNodeAllocatorAllocate(std.ScalarListNodeAllocator* allocator, uint _Count)
    {
      return AllocateRawListNodes(_Count, 0);
    }
  }
