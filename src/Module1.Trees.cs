/*
 * Raw-pointer helpers for native containers laid out with 4-byte fields: a vector of page
 * pointers, an int-keyed map tree whose values have the set-tree layout, a set tree of int and
 * char-pointer entries, list nodes, and their iterators. Every iterator here is two ints: an owner
 * tag at +0, copied from the container's first int, and a node or element pointer at +4. The
 * lookup, begin and make helpers fill them the same way, and the equality helpers compare tags
 * before nodes. Addresses are stored and compared as int, so every offset assumes 32-bit pointers.
 * Many members are empty or return their first argument unchanged.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;
using System.Security;
#pragma warning disable 0626
#pragma warning disable 0628
#pragma warning disable 1591

internal partial class Module1
{
    /// <summary>
    /// Copies one 4-byte link from _Val into the slot at _Ptr. A null _Ptr skips the copy, and _Val
    /// is read only when the copy happens. The allocator is not used. StoreLinkValue,
    /// StoreTreeLink, StoreSetLink, StoreTreeRoot and StoreSetRoot follow the same pattern.
    /// </summary>
    internal unsafe static void StoreNodeLink(std.PairNodeReleaser* allocator, std.LinkSlot._Node** _Ptr, std.LinkSlot._Node** _Val)
    {
        void* slot = _Ptr;
        if (slot != null)
        {
            *(int*)slot = *(int*)_Val;
        }
    }

    /// <summary>
    /// Empty body, so a call leaves the range and both pointers as they were. ReleaseHandle,
    /// ReleaseNode, ResetRange, ReleaseLink and the other Release helpers are likewise empty.
    /// </summary>
    internal unsafe static void InitRange(std.RangeAdapter* range, sbyte** _First, sbyte** _Last)
    {
    }

    /// <summary>
    /// Frees the whole block at _Ptr with delete. The count is not read, so any value frees the
    /// same memory.
    /// </summary>
    internal unsafe static void FreeBuffer(std.Allocator* allocator, sbyte** _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Builds a vector iterator. The tag at +0 is cleared, then set to the first int of _Pvector
    /// after the range check, and +4 gets _Ptr itself.
    /// </summary>
    internal unsafe static std.IteratorBase* MakeIteratorBase(std.IteratorBase* iterator, sbyte** _Ptr, std._Container_base_aux* _Pvector)
    {
        *(int*)((byte*)iterator + 0) = 0;
        // _Ptr must lie between first (+12) and last (+16) of the vector, with both ends
        // inclusive, so a past-the-end pointer is accepted. For example, with first 0x2000 and
        // last 0x2010, a _Ptr of 0x2010 passes and 0x2014 goes to _invalid_parameter_noinfo. A
        // null _Pvector takes the same path.
        if (_Pvector == null || (uint)(*(int*)((byte*)_Pvector + 12)) > (uint)_Ptr || (uint)_Ptr > (uint)(*(int*)((byte*)_Pvector + 16)))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)((byte*)iterator + 0) = *(int*)_Pvector;
        *(int*)((byte*)iterator + 4) = (int)_Ptr;
        return iterator;
    }

    /// <summary>
    /// List nodes hold this link at +4 and the value slot at +8 (see GetValueSlot). Both helpers
    /// return addresses inside the node, not the stored values.
    /// </summary>
    internal unsafe static std.ListImpl._Node** GetPrevLink(std.ListImpl._Node* _Pnode)
    {
        return (std.ListImpl._Node**)((byte*)_Pnode + 4);
    }

    internal unsafe static sbyte** GetValueSlot(std.ListImpl._Node* _Pnode)
    {
        return (sbyte**)((byte*)_Pnode + 8);
    }

    internal unsafe static void FreeNode(std.NodeAllocator* allocator, std.ListImpl._Node* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    internal unsafe static void ReleaseHandle(std.NodeHandleBase* handle, std.ListImpl._Node** _Ptr)
    {
    }

    /// <summary>
    /// The node pointer is stored before the null test on _Plist, and the owner tag is copied from
    /// the list's first int after it.
    /// </summary>
    internal unsafe static std.ListView.ListCursor* MakeCursor(std.ListView.ListCursor* iterator, std.ListImpl._Node* _Pnode, std.ListView* _Plist)
    {
        *(int*)((byte*)iterator + 0) = 0;
        *(int*)((byte*)iterator + 4) = (int)_Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)((byte*)iterator + 0) = *(int*)_Plist;
        return iterator;
    }

    /// <summary>
    /// ResetCursorA to D and ResetDefaultA to D zero only the first 4 bytes, the tag, and return
    /// the same pointer so the call can be chained.
    /// </summary>
    internal unsafe static std.CursorA* ResetCursorA(std.CursorA* iterator)
    {
        *(int*)((byte*)iterator + 0) = 0;
        return iterator;
    }

    internal unsafe static std.CursorB* ResetCursorB(std.CursorB* iterator)
    {
        *(int*)((byte*)iterator + 0) = 0;
        return iterator;
    }

    internal unsafe static std.CursorC* ResetCursorC(std.CursorC* iterator)
    {
        *(int*)((byte*)iterator + 0) = 0;
        return iterator;
    }

    internal unsafe static std.CursorD* ResetCursorD(std.CursorD* iterator)
    {
        *(int*)((byte*)iterator + 0) = 0;
        return iterator;
    }

    /// <summary>
    /// Returns a fixed cap on element count. The 0 &lt; limit test always holds, so 1 is never
    /// returned.
    /// </summary>
    internal unsafe static uint GetMaxCount(std.PairList* list)
    {
        uint limit = 153391689u;
        uint result;
        if (0u < limit)
        {
            result = limit;
        }
        else
        {
            result = 1u;
        }
        return result;
    }

    internal unsafe static void ReleaseNode(std.NodeAllocator* allocator, std.ListImpl._Node* _Ptr)
    {
    }

    /// <summary>
    /// Passes a default forward tag to InsertForwardRange, which picks the insertion path.
    /// </summary>
    internal unsafe static void InsertRange(std.PairList* list, std.PairList.PairListNodeRef _Where, std.PairList.PairListNodeRef _First, std.PairList.PairListNodeRef _Last)
    {
        // The tag holds no data, so a default value is passed.
        std.forward_iterator_tag tag = default(std.forward_iterator_tag);
        InsertForwardRange(list, _Where, _First, _Last, tag);
    }

    /// <summary>
    /// Returns allocator unchanged and never reads other. IdentityValue, ToSeqBaseB and the
    /// To...Allocator and ToIteratorFacade helpers behave the same way.
    /// </summary>
    internal unsafe static std.PairNodeReleaser* ToSeqBase(std.PairNodeReleaser* allocator, std.RawSlot* other)
    {
        return allocator;
    }

    internal unsafe static void StoreLinkValue(std.LinkSlot._Node** _Ptr, std.LinkSlot._Node** _Val)
    {
        void* slot = _Ptr;
        if (slot != null)
        {
            *(int*)slot = *(int*)_Val;
        }
    }

    internal unsafe static void ResetRange(sbyte** _First, sbyte** _Last, std.Allocator* _Al)
    {
    }

    internal unsafe static void ReleaseLink(std.ListImpl._Node** _Ptr)
    {
    }

    internal unsafe static std.ListBaseB* ToSeqBaseB(std.ListBaseB* list, std.RawSlot* other)
    {
        return list;
    }

    internal unsafe static void ReleaseNodeRef(std.ListImpl._Node* _Ptr)
    {
    }

    /// <summary>
    /// Returns categoryTag as given and never reads the iterator.
    /// </summary>
    internal unsafe static std.bidirectional_iterator_tag* CopyPosition(std.bidirectional_iterator_tag* categoryTag, std.PairList.PairListNodeRef* iterator)
    {
        return categoryTag;
    }

    internal unsafe static std._Scalar_ptr_iterator_tag MakeNullTag(sbyte*** first, sbyte*** last)
    {
        return default(std._Scalar_ptr_iterator_tag);
    }

    internal unsafe static void ResetRangeTagged(sbyte** _First, sbyte** _Last, std.Allocator* _Al, std._Scalar_ptr_iterator_tag ptrTag)
    {
    }

    /// <summary>
    /// Wraps the node pointer stored at +24 of the map, the same word GetHeadLink reads. The
    /// iterator points at that node itself, not at a node reached through its links. The tag is
    /// copied from the map's first int.
    /// </summary>
    internal unsafe static std.TreeMap.iterator* BeginTreeIterator(std.TreeMap* map, std.TreeMap.iterator* result)
    {
        std.TreeNodeBase._Node* node = (std.TreeNodeBase._Node*)(*(int*)((byte*)map + 24));
        *(int*)((byte*)result + 0) = 0;
        *(int*)((byte*)result + 4) = (int)node;
        if (map == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)((byte*)result + 0) = *(int*)map;
        return result;
    }

    /// <summary>
    /// Size is (last − first) &gt;&gt; 2, with first at +12 and last at +16, because each element
    /// is a 4-byte pointer. With first 0x1000 and last 0x1010 the size is 4: _Pos 2 returns slot
    /// 0x1008, and _Pos 4 goes to _invalid_parameter_noinfo. The result is the slot's address, not
    /// the page it holds.
    /// </summary>
    internal unsafe static X52ProPage** ElementAt(std.VectorBase* vector, uint _Pos)
    {
        if (_Pos >= (uint)((*(int*)((byte*)vector + 16) - *(int*)((byte*)vector + 12)) >> 2))
        {
            _invalid_parameter_noinfo();
        }
        return (X52ProPage**)(*(int*)((byte*)vector + 12) + (int)(_Pos * 4u));
    }

    internal unsafe static std.SetTree.iterator* BeginSetIterator(std.SetTree* map, std.SetTree.iterator* result)
    {
        std.SetNodeBase._Node* node = (std.SetNodeBase._Node*)(*(int*)((byte*)map + 24));
        *(int*)((byte*)result + 0) = 0;
        *(int*)((byte*)result + 4) = (int)node;
        if (map == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)((byte*)result + 0) = *(int*)map;
        return result;
    }

    /// <summary>
    /// The mutable iterator is reinterpreted in place as a const iterator, and the entry comes from
    /// TreeConstIteratorArrow. GetTreeIteratorPair does exactly the same.
    /// </summary>
    internal unsafe static std.MapEntry* GetPairRef(std.TreeMap.iterator* iterator)
    {
        return TreeConstIteratorArrow((std.TreeMap.const_iterator*)iterator);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool NotEqualTree(std.TreeMap.const_iterator* iterator, std.TreeMap.const_iterator* _Right)
    {
        // Negates EqualTreeIterators, so it applies the same owner-tag check. NotEqualSet and
        // NotEqualVec mirror this for their own Equal helpers.
        return !EqualTreeIterators(iterator, _Right);
    }

    internal unsafe static std.SetEntry* GetSetEntry(std.SetTree.iterator* iterator)
    {
        return SetConstIteratorArrow((std.SetTree.const_iterator*)iterator);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool NotEqualSet(std.SetTree.const_iterator* iterator, std.SetTree.const_iterator* _Right)
    {
        return !EqualSetIterators(iterator, _Right);
    }

    internal unsafe static X52ProPage** GetBufferStart(std.VectorCore* vector)
    {
        // Treats the vector core memory as a vector iterator and returns that iterator's element.
        return GetX52ProPageIteratorElement((std.VectorIterator*)vector);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool NotEqualVec(std.VectorIterator* iterator, std.VectorIterator* _Right)
    {
        return !EqualVectorIterators(iterator, _Right);
    }

    /// <summary>
    /// Finds by key through FindHashNode, then wraps the returned node with the container's owner
    /// tag, the same way the tree and set lookups do.
    /// </summary>
    internal unsafe static std.IntHashMap.iterator* FindHashIterator(std.IntHashMap* map, std.IntHashMap.iterator* result, int* _Keyval)
    {
        std.HashNode._Node* node = FindHashNode(map, _Keyval);
        *(int*)((byte*)result + 0) = 0;
        *(int*)((byte*)result + 4) = (int)node;
        // Same wrapping as the tree and set lookups. A lookup that finds nothing is whatever node
        // FindHashNode returns, since nothing is checked here.
        if (map == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)((byte*)result + 0) = *(int*)map;
        return result;
    }

    /// <summary>
    /// A tree node's map entry starts at +12 and its key is the entry's first int, so the key's
    /// address is the node plus 12. This matches GetNodeEntry followed by GetEntryKey, and
    /// GetSetKey uses the same offset for set nodes.
    /// </summary>
    internal unsafe static int* GetNodeKey(std.TreeNodeBase._Node* _Pnode)
    {
        return (int*)((byte*)_Pnode + 12);
    }

    internal unsafe static std.TreeMap.iterator* FindTreeIterator(std.TreeMap* map, std.TreeMap.iterator* result, int* _Keyval)
    {
        // The node from FindTreeNode is stored as is, with no not-found test in this method.
        std.TreeNodeBase._Node* node = FindTreeNode(map, _Keyval);
        *(int*)((byte*)result + 0) = 0;
        *(int*)((byte*)result + 4) = (int)node;
        if (map == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)((byte*)result + 0) = *(int*)map;
        return result;
    }

    /// <summary>
    /// Frees a subtree. For each node until one whose byte at +49 is nonzero, it recurses into the
    /// link at +8, steps along the link at +0, then runs TreeNodeScalarDelete and delete on the
    /// node it just left. Recursion depth follows the +8 links, while the +0 chain is walked in the
    /// loop. The flagged node ends the walk and is not freed. For a chain A, B, flagged node joined
    /// through +0, A is freed first, then B.
    /// </summary>
    internal unsafe static void DestroyTree(std.TreeMap* map, std.TreeNodeBase._Node* _Rootnode)
    {
        std.TreeNodeBase._Node* node = _Rootnode;
        while (*((byte*)node + 49) == 0)
        {
            DestroyTree(map, (std.TreeNodeBase._Node*)(*(int*)((byte*)node + 8)));
            node = (std.TreeNodeBase._Node*)(*(int*)((byte*)node + 0));
            // Map nodes go through TreeNodeScalarDelete before their memory is released. Set nodes
            // in DestroySetTree are freed without this step.
            TreeNodeScalarDelete(_Rootnode, 0u);
            delete(_Rootnode);
            _Rootnode = node;
        }
    }

    /// <summary>
    /// Returns the head pointer held at +24, cast to a link pointer. GetLeftLink and GetNilLink add
    /// 4 and 8 to that address, so they reach fields inside the head node rather than inside the
    /// map.
    /// </summary>
    internal unsafe static std.TreeNodeBase._Node** GetHeadLink(std.TreeMap* map)
    {
        return (std.TreeNodeBase._Node**)(*(int*)((byte*)map + 24));
    }

    internal unsafe static std.TreeNodeBase._Node** GetNilLink(std.TreeMap* map)
    {
        return (std.TreeNodeBase._Node**)(*(int*)((byte*)map + 24) + 8);
    }

    internal unsafe static std.TreeNodeBase._Node** GetLeftLink(std.TreeMap* map)
    {
        return (std.TreeNodeBase._Node**)(*(int*)((byte*)map + 24) + 4);
    }

    internal unsafe static std.MapEntryAllocator* IdentityValue(std.MapEntryAllocator* allocator)
    {
        return allocator;
    }

    /// <summary>
    /// First (+12), last (+16) and end (+20) are all zeroed before anything else, so zero capacity
    /// leaves an empty vector and returns false. A capacity of 5 from block p gives first = p, last
    /// = p and end = p + 20: empty, with room for five 4-byte pointers.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AllocateVector(std.VectorBase* vector, uint _Capacity)
    {
        *(int*)((byte*)vector + 12) = 0;
        *(int*)((byte*)vector + 16) = 0;
        *(int*)((byte*)vector + 20) = 0;
        if (_Capacity == 0u)
        {
            return false;
        }
        // This is the fixed upper bound on element count. The 0 < limit test always holds, so the
        // bound is always this value.
        uint limit = 1073741823u;
        uint maxSize;
        if (0u < limit)
        {
            maxSize = limit;
        }
        else
        {
            maxSize = 1u;
        }
        // A request above the bound goes to ThrowX52ProPageVectorTooLong and allocates nothing, yet
        // the method still returns true.
        if (maxSize < _Capacity)
        {
            ThrowX52ProPageVectorTooLong();
        }
        else
        {
            *(int*)((byte*)vector + 12) = (int)AllocateRawX52ProPagePointers(_Capacity, 0);
            *(int*)((byte*)vector + 16) = *(int*)((byte*)vector + 12);
            *(int*)((byte*)vector + 20) = *(int*)((byte*)vector + 12) + (int)_Capacity * 4;
        }
        return true;
    }

    /// <summary>
    /// Deletes the buffer only when first is nonzero, then zeroes all three pointers. A second call
    /// therefore finds first zero and frees nothing.
    /// </summary>
    internal unsafe static void FreeVector(std.VectorBase* vector)
    {
        if (*(int*)((byte*)vector + 12) != 0)
        {
            delete((void*)(*(int*)((byte*)vector + 12)));
        }
        *(int*)((byte*)vector + 12) = 0;
        *(int*)((byte*)vector + 16) = 0;
        *(int*)((byte*)vector + 20) = 0;
    }

    internal unsafe static std.VectorItem* IdentityComparer(std.VectorItem* vector)
    {
        return vector;
    }

    /// <summary>
    /// Copies nothing from other and returns vector. IdentityComparer likewise returns its
    /// argument.
    /// </summary>
    [SpecialName]
    internal unsafe static std.VectorItem* AssignComparer(std.VectorItem* vector, std.VectorItem* other)
    {
        return vector;
    }

    internal unsafe static int* GetSetKey(std.SetNodeBase._Node* _Pnode)
    {
        return (int*)((byte*)_Pnode + 12);
    }

    internal unsafe static std.SetTree.iterator* FindSetIterator(std.SetTree* map, std.SetTree.iterator* result, int* _Keyval)
    {
        // Same wrapping as FindTreeIterator, with the node taken from FindSetNode.
        std.SetNodeBase._Node* node = FindSetNode(map, _Keyval);
        *(int*)((byte*)result + 0) = 0;
        *(int*)((byte*)result + 4) = (int)node;
        if (map == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)((byte*)result + 0) = *(int*)map;
        return result;
    }

    internal unsafe static std.SetNodeBase._Node** GetSetHeadLink(std.SetTree* map)
    {
        return (std.SetNodeBase._Node**)(*(int*)((byte*)map + 24));
    }

    /// <summary>
    /// Same steps as MakeTreeConstIterator, MakeSetIterator and MakeSetConstIterator: clear the
    /// tag, store the node, test the owner for null, then copy the owner's first int as the tag.
    /// </summary>
    internal unsafe static std.TreeMap.iterator* MakeTreeIterator(std.TreeMap.iterator* iterator, std.TreeNodeBase._Node* _Pnode, std.TreeMap* _Plist)
    {
        *(int*)((byte*)iterator + 0) = 0;
        *(int*)((byte*)iterator + 4) = (int)_Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)((byte*)iterator + 0) = *(int*)_Plist;
        return iterator;
    }

    internal unsafe static std.MapEntry* GetTreeIteratorPair(std.TreeMap.iterator* iterator)
    {
        return TreeConstIteratorArrow((std.TreeMap.const_iterator*)iterator);
    }

    /// <summary>
    /// Moves the iterator in place through the const mover on the same memory and returns it, so
    /// the result is the advanced iterator. The Decrement helpers do the same with the Prev movers.
    /// </summary>
    internal unsafe static std.TreeMap.iterator* IncrementTreeIterator(std.TreeMap.iterator* iterator)
    {
        MoveTreeConstIteratorNext((std.TreeMap.const_iterator*)iterator);
        return iterator;
    }

    /// <summary>
    /// The left tag must be nonzero and equal to the right tag, or _invalid_parameter_noinfo is
    /// invoked. The result then compares only the node pointers at +4. Tags 7 and 7 with nodes 0x30
    /// and 0x30 give true, but tags 0 and 0 still take the invalid-parameter path even though they
    /// match.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool EqualTreeIterators(std.TreeMap.const_iterator* iterator, std.TreeMap.const_iterator* _Right)
    {
        if (*(int*)((byte*)iterator + 0) == 0 || *(int*)((byte*)iterator + 0) != *(int*)((byte*)_Right + 0))
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((byte*)iterator + 4) == *(int*)((byte*)_Right + 4);
    }

    internal unsafe static std.TreeNodeBase._Node* GetTreeIteratorNode2(std.TreeMap.const_iterator* iterator)
    {
        // Reads the node at +4 directly, with no owner check.
        return (std.TreeNodeBase._Node*)(*(int*)((byte*)iterator + 4));
    }

    internal unsafe static std.SetTree.iterator* MakeSetIterator(std.SetTree.iterator* iterator, std.SetNodeBase._Node* _Pnode, std.SetTree* _Plist)
    {
        *(int*)((byte*)iterator + 0) = 0;
        *(int*)((byte*)iterator + 4) = (int)_Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)((byte*)iterator + 0) = *(int*)_Plist;
        return iterator;
    }

    internal unsafe static std.SetEntry* GetSetIteratorEntry(std.SetTree.iterator* iterator)
    {
        return SetConstIteratorArrow((std.SetTree.const_iterator*)iterator);
    }

    internal unsafe static std.SetTree.iterator* IncrementSetIterator(std.SetTree.iterator* iterator)
    {
        MoveSetConstIteratorNext((std.SetTree.const_iterator*)iterator);
        return iterator;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool EqualSetIterators(std.SetTree.const_iterator* iterator, std.SetTree.const_iterator* _Right)
    {
        if (*(int*)((byte*)iterator + 0) == 0 || *(int*)((byte*)iterator + 0) != *(int*)((byte*)_Right + 0))
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((byte*)iterator + 4) == *(int*)((byte*)_Right + 4);
    }

    internal unsafe static std.SetNodeBase._Node* GetSetIteratorNode2(std.SetTree.const_iterator* iterator)
    {
        return (std.SetNodeBase._Node*)(*(int*)((byte*)iterator + 4));
    }

    /// <summary>
    /// Builds a map entry: the int key goes at +0, and the payload at +4 is filled by AssignSetTree
    /// from _Val2.
    /// </summary>
    internal unsafe static std.MapEntry* MakeMapEntry(std.MapEntry* entry, int* _Val1, std.MapPayload* _Val2)
    {
        *(int*)((byte*)entry + 0) = *_Val1;
        std.MapPayload* payload = (std.MapPayload*)((byte*)entry + 4);
        AssignSetTree((std.SetTree*)payload, (std.SetTree*)_Val2);
        return entry;
    }

    /// <summary>
    /// Copies the key and the 4-byte char pointer only. The characters are not duplicated, so the
    /// entry points at the caller's string.
    /// </summary>
    internal unsafe static std.SetEntry* MakeSetEntry(std.SetEntry* entry, int* _Val1, char** _Val2)
    {
        *(int*)((byte*)entry + 0) = *_Val1;
        *(int*)((byte*)entry + 4) = *(int*)_Val2;
        return entry;
    }

    internal unsafe static std.VectorCore* ClearVectorCore(std.VectorCore* vector)
    {
        // Resets the core by treating the same memory as a vector iterator.
        ResetVectorIterator((std.VectorIterator*)vector);
        return vector;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool EqualVectorIterators(std.VectorIterator* iterator, std.VectorIterator* _Right)
    {
        // Same tag rule and node comparison as EqualTreeIterators, applied to vector iterators
        // whose +4 holds an element pointer.
        if (*(int*)((byte*)iterator + 0) == 0 || *(int*)((byte*)iterator + 0) != *(int*)((byte*)_Right + 0))
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((byte*)iterator + 4) == *(int*)((byte*)_Right + 4);
    }

    [SpecialName]
    internal unsafe static std.MapPayload* AssignMapPayload(std.MapPayload* map, std.MapPayload* other)
    {
        // Map values have the set-tree layout, so assigning one goes through AssignSetTree, as in
        // MakeMapEntry and AssignMapEntry.
        AssignSetTree((std.SetTree*)map, (std.SetTree*)other);
        return map;
    }

    internal unsafe static sbyte* GetNodeIsNil(std.TreeNodeBase._Node* _Pnode)
    {
        // In a tree node, +0, +4 and +8 hold links, +12 the map entry, +48 the byte
        // GetNodeColorFlag returns and +49 the byte that stops DestroyTree. Set nodes share the
        // first four offsets, but their two flag bytes sit at +20 and +21.
        return (sbyte*)((byte*)_Pnode + 49);
    }

    internal unsafe static std.TreeNodeBase._Node** GetNodeSelfLink(std.TreeNodeBase._Node* _Pnode)
    {
        return (std.TreeNodeBase._Node**)_Pnode;
    }

    internal unsafe static std.TreeNodeBase._Node** GetNodeLeftLink(std.TreeNodeBase._Node* _Pnode)
    {
        return (std.TreeNodeBase._Node**)((byte*)_Pnode + 4);
    }

    internal unsafe static std.TreeNodeBase._Node** GetNodeRightLink(std.TreeNodeBase._Node* _Pnode)
    {
        return (std.TreeNodeBase._Node**)((byte*)_Pnode + 8);
    }

    internal unsafe static std.MapEntry* GetNodeEntry(std.TreeNodeBase._Node* _Pnode)
    {
        return (std.MapEntry*)((byte*)_Pnode + 12);
    }

    internal unsafe static uint GetTreeSize(std.TreeMap* map)
    {
        // The element count is the int at +28, beside the head pointer at +24. GetSetSize reads
        // the set tree from the same spot.
        return (uint)(*(int*)((byte*)map + 28));
    }

    internal unsafe static int* GetEntryKey(std.MapEntry* _Val)
    {
        return (int*)_Val;
    }

    [SpecialName]
    internal unsafe static std.MapEntryAllocator* AssignValue(std.MapEntryAllocator* allocator, std.MapEntryAllocator* other)
    {
        // Copies nothing from other and returns allocator.
        return allocator;
    }

    internal unsafe static void FreeTreeNode(std.TreeAllocator2* allocator, std.TreeNodeBase._Node* _Ptr, uint count)
    {
        // Only releases memory; count is not read. DestroyTreeNode only runs TreeNodeScalarDelete
        // with 0. DestroyTree performs both steps for each node, scalar delete first.
        delete(_Ptr);
    }

    internal unsafe static void DestroyTreeNode(std.TreeAllocator2* allocator, std.TreeNodeBase._Node* _Ptr)
    {
        TreeNodeScalarDelete(_Ptr, 0u);
    }

    internal unsafe static void ReleaseTreeLink(std.TreeLinkAllocator* allocator, std.TreeNodeBase._Node** _Ptr)
    {
    }

    internal unsafe static sbyte* GetSetNodeIsNil(std.SetNodeBase._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 21);
    }

    internal unsafe static std.SetNodeBase._Node** GetSetNodeSelfLink(std.SetNodeBase._Node* _Pnode)
    {
        return (std.SetNodeBase._Node**)_Pnode;
    }

    internal unsafe static std.SetNodeBase._Node** GetSetNodeRightLink(std.SetNodeBase._Node* _Pnode)
    {
        return (std.SetNodeBase._Node**)((byte*)_Pnode + 8);
    }

    internal unsafe static std.SetEntry* GetSetNodeEntry(std.SetNodeBase._Node* _Pnode)
    {
        return (std.SetEntry*)((byte*)_Pnode + 12);
    }

    internal unsafe static uint GetSetSize(std.SetTree* map)
    {
        // Same +28 count as the map tree.
        return (uint)(*(int*)((byte*)map + 28));
    }

    internal unsafe static std.SetNodeBase._Node** GetSetNilLink(std.SetTree* map)
    {
        return (std.SetNodeBase._Node**)(*(int*)((byte*)map + 24) + 8);
    }

    internal unsafe static int* GetSetEntryKey(std.SetEntry* _Val)
    {
        return (int*)_Val;
    }

    internal unsafe static std.SetEntryAllocator* IdentitySizeLimit(std.SetEntryAllocator* allocator)
    {
        return allocator;
    }

    internal unsafe static std.TreeMap.const_iterator* ResetTreeConstIterator(std.TreeMap.const_iterator* iterator)
    {
        *(int*)((byte*)iterator + 0) = 0;
        *(int*)((byte*)iterator + 4) = 0;
        return iterator;
    }

    internal unsafe static std.TreeMap.const_iterator* MakeTreeConstIterator(std.TreeMap.const_iterator* iterator, std.TreeNodeBase._Node* _Pnode, std.TreeMap* _Plist)
    {
        *(int*)((byte*)iterator + 0) = 0;
        *(int*)((byte*)iterator + 4) = (int)_Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)((byte*)iterator + 0) = *(int*)_Plist;
        return iterator;
    }

    internal unsafe static std.TreeMap.const_iterator* IncrementTreeConstIterator(std.TreeMap.const_iterator* iterator)
    {
        MoveTreeConstIteratorNext(iterator);
        return iterator;
    }

    internal unsafe static std.TreeMap.const_iterator* DecrementTreeConstIterator(std.TreeMap.const_iterator* iterator)
    {
        MoveTreeConstIteratorPrev(iterator);
        return iterator;
    }

    internal unsafe static std.SetTree.const_iterator* ResetSetConstIterator(std.SetTree.const_iterator* iterator)
    {
        *(int*)((byte*)iterator + 0) = 0;
        *(int*)((byte*)iterator + 4) = 0;
        return iterator;
    }

    internal unsafe static std.SetTree.const_iterator* MakeSetConstIterator(std.SetTree.const_iterator* iterator, std.SetNodeBase._Node* _Pnode, std.SetTree* _Plist)
    {
        *(int*)((byte*)iterator + 0) = 0;
        *(int*)((byte*)iterator + 4) = (int)_Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)((byte*)iterator + 0) = *(int*)_Plist;
        return iterator;
    }

    internal unsafe static std.SetTree.const_iterator* IncrementSetConstIterator(std.SetTree.const_iterator* iterator)
    {
        MoveSetConstIteratorNext(iterator);
        return iterator;
    }

    internal unsafe static std.SetTree.const_iterator* DecrementSetConstIterator(std.SetTree.const_iterator* iterator)
    {
        MoveSetConstIteratorPrev(iterator);
        return iterator;
    }

    internal unsafe static std.DefaultCtorA* ResetDefaultA(std.DefaultCtorA* iterator)
    {
        *(int*)((byte*)iterator + 0) = 0;
        return iterator;
    }

    internal unsafe static std.DefaultCtorB* ResetDefaultB(std.DefaultCtorB* iterator)
    {
        *(int*)((byte*)iterator + 0) = 0;
        return iterator;
    }

    internal unsafe static std.DefaultCtorC* ResetDefaultC(std.DefaultCtorC* iterator)
    {
        *(int*)((byte*)iterator + 0) = 0;
        return iterator;
    }

    internal unsafe static std.DefaultCtorD* ResetDefaultD(std.DefaultCtorD* iterator)
    {
        *(int*)((byte*)iterator + 0) = 0;
        return iterator;
    }

    internal unsafe static sbyte* GetNodeColorFlag(std.TreeNodeBase._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 48);
    }

    /// <summary>
    /// A fixed limit, since 0 &lt; limit always holds. GetValueMaxSize returns the same 119304647,
    /// while GetSetMaxSize and GetSizeLimit both return 536870911.
    /// </summary>
    internal unsafe static uint GetTreeMaxSize(std.TreeMap* map)
    {
        uint limit = 119304647u;
        uint result;
        if (0u < limit)
        {
            result = limit;
        }
        else
        {
            result = 1u;
        }
        return result;
    }

    internal unsafe static sbyte* GetSetNodeColorFlag(std.SetNodeBase._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 20);
    }

    internal unsafe static std.SetNodeBase._Node** GetSetNodeLeftLink(std.SetNodeBase._Node* _Pnode)
    {
        return (std.SetNodeBase._Node**)((byte*)_Pnode + 4);
    }

    internal unsafe static uint GetSetMaxSize(std.SetTree* map)
    {
        uint limit = 536870911u;
        uint result;
        if (0u < limit)
        {
            result = limit;
        }
        else
        {
            result = 1u;
        }
        return result;
    }

    internal unsafe static std.SetEntryAllocator* CopySizeLimit(std.SetTree* map, std.SetEntryAllocator* result)
    {
        // Returns result untouched and reads neither argument. CopyRebindBase does the same.
        return result;
    }

    internal unsafe static std.ByteRef* CopyRebindBase(std.SetTree* map, std.ByteRef* result)
    {
        return result;
    }

    internal unsafe static std.SetNodeBase._Node** GetSetHeadSlot(std.SetTree* map)
    {
        // Adds 4 to the set's head pointer, matching what GetLeftLink does for the map tree.
        return (std.SetNodeBase._Node**)(*(int*)((byte*)map + 24) + 4);
    }

    [SpecialName]
    internal unsafe static std.SetEntryAllocator* AssignSizeLimit(std.SetEntryAllocator* allocator, std.SetEntryAllocator* other)
    {
        return allocator;
    }

    internal unsafe static void FreeSetNode(std.SetAllocator2* allocator, std.SetNodeBase._Node* _Ptr, uint count)
    {
        // Releases the node block; count is not read.
        delete(_Ptr);
    }

    internal unsafe static void ReleaseSetLink(std.SetLinkAllocator* allocator, std.SetNodeBase._Node** _Ptr)
    {
    }

    internal unsafe static std.TreeMap.iterator* DecrementTreeIterator(std.TreeMap.iterator* iterator)
    {
        MoveTreeConstIteratorPrev((std.TreeMap.const_iterator*)iterator);
        return iterator;
    }

    internal unsafe static std.SetTree.iterator* DecrementSetIterator(std.SetTree.iterator* iterator)
    {
        MoveSetConstIteratorPrev((std.SetTree.const_iterator*)iterator);
        return iterator;
    }

    internal unsafe static uint GetValueMaxSize(std.MapEntryAllocator* allocator)
    {
        uint limit = 119304647u;
        uint result;
        if (0u < limit)
        {
            result = limit;
        }
        else
        {
            result = 1u;
        }
        return result;
    }

    /// <summary>
    /// Returns whatever AllocateRawTreeNodes yields for _Count nodes. The second argument is always
    /// 0.
    /// </summary>
    internal unsafe static std.TreeNodeBase._Node* AllocateTreeNodes(std.TreeAllocator2* allocator, uint _Count)
    {
        return AllocateRawTreeNodes(_Count, 0);
    }

    internal unsafe static void StoreTreeLink(std.TreeLinkAllocator* allocator, std.TreeNodeBase._Node** _Ptr, std.TreeNodeBase._Node** _Val)
    {
        void* slot = _Ptr;
        if (slot != null)
        {
            *(int*)slot = *(int*)_Val;
        }
    }

    internal unsafe static uint GetSizeLimit(std.SetEntryAllocator* allocator)
    {
        uint limit = 536870911u;
        uint result;
        if (0u < limit)
        {
            result = limit;
        }
        else
        {
            result = 1u;
        }
        return result;
    }

    internal unsafe static std.SetNodeBase._Node* AllocateSetNodes(std.SetAllocator2* allocator, uint _Count)
    {
        // Forwards to AllocateRawSetNodes with the count and a second argument of 0, mirroring
        // AllocateTreeNodes.
        return AllocateRawSetNodes(_Count, 0);
    }

    /// <summary>
    /// The key is copied as a plain int. The payload at +4 is assigned through AssignSetTree rather
    /// than copied byte for byte.
    /// </summary>
    [SpecialName]
    internal unsafe static std.MapEntry* AssignMapEntry(std.MapEntry* entry, std.MapEntry* other)
    {
        *(int*)((byte*)entry + 0) = *(int*)((byte*)other + 0);
        std.MapPayload* payload = (std.MapPayload*)((byte*)entry + 4);
        // The source payload is also reached at +4, so both sides are viewed with the set-tree
        // layout.
        AssignSetTree((std.SetTree*)payload, (std.SetTree*)((byte*)other + 4));
        return entry;
    }

    /// <summary>
    /// Same walk as DestroyTree, but it stops on a nonzero byte at +21 and frees each node with
    /// delete alone, with no TreeNodeScalarDelete step.
    /// </summary>
    internal unsafe static void DestroySetTree(std.SetTree* map, std.SetNodeBase._Node* _Rootnode)
    {
        std.SetNodeBase._Node* node = _Rootnode;
        while (*((byte*)node + 21) == 0)
        {
            DestroySetTree(map, (std.SetNodeBase._Node*)(*(int*)((byte*)node + 8)));
            node = (std.SetNodeBase._Node*)(*(int*)((byte*)node + 0));
            delete(_Rootnode);
            _Rootnode = node;
        }
    }

    internal unsafe static void ReleaseSetNode(std.SetAllocator2* allocator, std.SetNodeBase._Node* _Ptr)
    {
    }

    internal unsafe static void StoreSetLink(std.SetLinkAllocator* allocator, std.SetNodeBase._Node** _Ptr, std.SetNodeBase._Node** _Val)
    {
        void* slot = _Ptr;
        if (slot != null)
        {
            *(int*)slot = *(int*)_Val;
        }
    }

    internal unsafe static void DestroyTreeRoot(std.TreeNodeBase._Node* _Ptr)
    {
        // Runs TreeNodeScalarDelete with 0 and does not free the node's memory itself.
        TreeNodeScalarDelete(_Ptr, 0u);
    }

    internal unsafe static void ReleaseTreeRoot(std.TreeNodeBase._Node** _Ptr)
    {
    }

    internal unsafe static std.AuxContainerAllocator* ToIteratorFacade(std.AuxContainerAllocator* allocator, std.VectorItem* vector)
    {
        return allocator;
    }

    internal unsafe static std.TreeLinkAllocator* ToTreeAllocator(std.TreeLinkAllocator* allocator, std.MapEntryAllocator* other)
    {
        return allocator;
    }

    internal unsafe static void ReleaseSetRoot(std.SetNodeBase._Node** _Ptr)
    {
    }

    internal unsafe static std.TreeAllocator2* ToTreeNodeAllocator(std.TreeAllocator2* allocator, std.MapEntryAllocator* other)
    {
        return allocator;
    }

    internal unsafe static void StoreTreeRoot(std.TreeNodeBase._Node** _Ptr, std.TreeNodeBase._Node** _Val)
    {
        void* slot = _Ptr;
        if (slot != null)
        {
            *(int*)slot = *(int*)_Val;
        }
    }

    internal unsafe static std.SetLinkAllocator* ToSetLinkAllocator(std.SetLinkAllocator* allocator, std.SetEntryAllocator* other)
    {
        return allocator;
    }

    internal unsafe static std.SetAllocator2* ToSetNodeAllocator(std.SetAllocator2* allocator, std.SetEntryAllocator* other)
    {
        return allocator;
    }

    internal unsafe static void ReleaseSetNodeRef(std.SetNodeBase._Node* _Ptr)
    {
    }

    internal unsafe static void StoreSetRoot(std.SetNodeBase._Node** _Ptr, std.SetNodeBase._Node** _Val)
    {
        void* slot = _Ptr;
        if (slot != null)
        {
            *(int*)slot = *(int*)_Val;
        }
    }

    internal unsafe static std.AuxContainerAllocator* ToIteratorFacadeB(std.AuxContainerAllocator* allocator, std.MapEntryAllocator* other)
    {
        return allocator;
    }

    internal unsafe static std.AuxContainerAllocator* ToIteratorFacadeC(std.AuxContainerAllocator* allocator, std.SetEntryAllocator* other)
    {
        return allocator;
    }

    /// <summary>
    /// Count is the byte distance shifted right by 2, one 4-byte pointer per element, and the
    /// result is _Dest advanced by count elements. memmove_s allows the source and destination to
    /// overlap, and the destination size passed equals the copy length. Pointers 12 bytes apart
    /// give count 3, copy 12 bytes and return _Dest + 12. When _First equals _Last, nothing is
    /// copied and _Dest is returned.
    /// </summary>
    internal unsafe static LEDCondition** MoveLedConditions(LEDCondition** _First, LEDCondition** _Last, LEDCondition** _Dest, std.random_access_iterator_tag categoryTag, std._Scalar_ptr_iterator_tag ptrTag, std._Range_checked_iterator_tag checkedTag)
    {
        int count = (int)(((byte*)_Last - (byte*)_First) >> 2);
        LEDCondition** result = (LEDCondition**)((byte*)_Dest + count * 4);
        if (count > 0)
        {
            memmove_s(_Dest, (uint)(count * 4), _First, (uint)(count * 4));
        }
        return result;
    }

    /// <summary>
    /// Same count, copy and return as MoveLedConditions, here for page pointers.
    /// </summary>
    internal unsafe static X52ProPage** MovePages(X52ProPage** _First, X52ProPage** _Last, X52ProPage** _Dest, std.random_access_iterator_tag categoryTag, std._Scalar_ptr_iterator_tag ptrTag, std._Range_checked_iterator_tag checkedTag)
    {
        int count = (int)(((byte*)_Last - (byte*)_First) >> 2);
        X52ProPage** result = (X52ProPage**)((byte*)_Dest + count * 4);
        if (count > 0)
        {
            memmove_s(_Dest, (uint)(count * 4), _First, (uint)(count * 4));
        }
        return result;
    }
}
namespace std
{
    /// <summary>
    /// A fixed 28-byte native block. Assignment and reset go through AssignString and TidyString.
    /// </summary>
    [NativeCppClass, DebugInfoInPDB, MiscellaneousBits(64), UnsafeValueType, StructLayout(LayoutKind.Sequential, Size = 28)]
    internal struct basic_string
    {
        /// <summary>
        /// Both operations are static and take the block by pointer, so the 28-byte struct is
        /// worked on in place.
        /// </summary>
        [SpecialName]
        public unsafe static void AssignFrom(basic_string* str, basic_string* other)
        {
            Module1.AssignString(str, other);
        }

        [SpecialName]
        public unsafe static void ResetBlock(basic_string* str)
        {
            Module1.TidyString(str);
        }
    }
}
namespace std
{
    /// <summary>
    /// Assignment from another handle is done through RawHandleAssign.
    /// </summary>
    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB]
    internal struct RawHandle
    {
        [SpecialName]
        public unsafe static void AssignFrom(RawHandle* handle, RawHandle* other)
        {
            Module1.RawHandleAssign(handle, other);
        }
    }
}
namespace msclr
{
    /// <summary>
    /// _safe_true refers to the same static string object as dummy_string and _safe_false is null,
    /// so a null test alone tells the two apart.
    /// </summary>
    internal struct _detail_class
    {
        public static string _safe_true = _detail_class.dummy_struct.dummy_string;

        public static string _safe_false = null;

        public struct dummy_struct
        {
            public static readonly string dummy_string = "";
        }
    }
}
