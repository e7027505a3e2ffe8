// Stands in for the MSVC C++ standard library that the program's native code calls: std::string,
// the red-black trees behind map and set, list and vector (their iterators, look-ups, allocation
// and copies), and msclr's auto_gcroot. Layouts are the 32-bit ones the callers fix: every pointer
// is 4 bytes and kept in an int, and all memory comes from Module1.@new (below 2 GB).
//
// Tree node: +0 left, +4 parent, +8 right, +12 value, then a colour byte and an is-nil byte whose
// offsets depend on the value's size. The tree object keeps its head (the is-nil node) at +24 and
// its size at +28; the head's parent is the root, its left the smallest node, its right the largest.
// List node: +0 next, +4 prev, +8 value; the list keeps its head at +20 and its size at +24.
// An iterator is 8 bytes: +0 the container's owner word (0 when unbound), +4 the node or element.
using System;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
	// ---- std::string (std.basic_string, 28 bytes): +4 inline buffer or char*, +20 size, +24 capacity ----

	// Frees a heap buffer and leaves the empty inline string.
	internal static void TidyString(std.basic_string* str)
	{
		if (*(int*)((byte*)str + 24) >= 16)
		{
			delete((void*)*(int*)((byte*)str + 4));
		}
		*(int*)((byte*)str + 24) = 15;
		*(int*)((byte*)str + 20) = 0;
		*((byte*)str + 4) = 0;
	}

	// Assigns other's characters to str, growing str's buffer when they do not fit.
	internal static std.basic_string* AssignString(std.basic_string* str, std.basic_string* other)
	{
		if (str == other)
		{
			return str;
		}
		int size = *(int*)((byte*)other + 20);
		if (*(int*)((byte*)str + 24) < 15)
		{
			// Never built (zeroed memory): the inline buffer is there to use.
			*(int*)((byte*)str + 24) = 15;
		}
		if (size > *(int*)((byte*)str + 24))
		{
			int capacity = size | 15;
			int buffer = (int)@new((uint)capacity + 1);
			if (*(int*)((byte*)str + 24) >= 16)
			{
				delete((void*)*(int*)((byte*)str + 4));
			}
			*(int*)((byte*)str + 4) = buffer;
			*(int*)((byte*)str + 24) = capacity;
		}
		sbyte* src = GetStringCStr(other);
		sbyte* dst = GetStringCStr(str);
		for (int i = 0; i < size; i++)
		{
			dst[i] = src[i];
		}
		dst[size] = 0;
		*(int*)((byte*)str + 20) = size;
		return str;
	}

	// c_str: the heap buffer when the capacity is 16 or more, else the inline one.
	internal static sbyte* GetStringCStr(std.basic_string* str)
	{
		if (*(int*)((byte*)str + 24) >= 16)
		{
			return (sbyte*)*(int*)((byte*)str + 4);
		}
		return (sbyte*)((byte*)str + 4);
	}

	// str < other, comparing unsigned bytes; a proper prefix is less.
	internal static bool StringLess(std.basic_string* str, std.basic_string* other)
	{
		int sizeA = *(int*)((byte*)str + 20);
		int sizeB = *(int*)((byte*)other + 20);
		byte* pa = (byte*)GetStringCStr(str);
		byte* pb = (byte*)GetStringCStr(other);
		for (int i = 0; i < sizeA && i < sizeB; i++)
		{
			if (pa[i] != pb[i])
			{
				return pa[i] < pb[i];
			}
		}
		return sizeA < sizeB;
	}

	// ---- value teardown ----

	// map<string,string> node: key at +12, mapped string at +40.
	internal static void DestroyStringMapNodeValue(std.StringMapNodeBase._Node* node)
	{
		TidyString((std.basic_string*)((byte*)node + 40));
		TidyString((std.basic_string*)((byte*)node + 12));
	}

	// TreeMap node: the MapEntry at +12 holds a set (SetTree) at +4; bit 0 of flags also frees the
	// node.
	internal static void* TreeNodeScalarDelete(std.TreeNodeBase._Node* node, uint flags)
	{
		std.SetTree* set = (std.SetTree*)((byte*)node + 16);
		int head = *(int*)((byte*)set + 24);
		if (head != 0)
		{
			DestroySetTree(set, (std.SetNodeBase._Node*)*(int*)((byte*)head + 4));
			delete((void*)head);
			*(int*)((byte*)set + 24) = 0;
			*(int*)((byte*)set + 28) = 0;
		}
		if ((flags & 1u) != 0)
		{
			delete(node);
		}
		return node;
	}

	// Set assignment: map gets copies of other's entries (SetEntry: int key, char*). A tree never
	// built (head 0) gets its head and owner word first.
	internal static std.SetTree* AssignSetTree(std.SetTree* map, std.SetTree* other)
	{
		if (map == other)
		{
			return map;
		}
		int head = *(int*)((byte*)map + 24);
		if (head == 0)
		{
			head = (int)AllocateRawSetNodes(1, 0);
			*((byte*)head + 20) = 1;
			*((byte*)head + 21) = 1;
			*(int*)((byte*)map + 24) = head;
			if (*(int*)map == 0)
			{
				*(int*)map = (int)map;
			}
		}
		else
		{
			DestroySetTree(map, (std.SetNodeBase._Node*)*(int*)((byte*)head + 4));
		}
		int bHead = *(int*)((byte*)other + 24);
		int root = bHead == 0 ? head : CopySetNodes(*(int*)((byte*)bHead + 4), head, head);
		*(int*)((byte*)head + 4) = root;
		*(int*)head = root == head ? head : TreeMin(root, 21);
		*(int*)((byte*)head + 8) = root == head ? head : TreeMax(root, 21);
		*(int*)((byte*)map + 28) = bHead == 0 ? 0 : *(int*)((byte*)other + 28);
		return map;
	}

	// Copies the subtree at src (set nodes, is-nil at +21) under parent; nil links become head.
	static int CopySetNodes(int src, int parent, int head)
	{
		if (*((byte*)src + 21) != 0)
		{
			return head;
		}
		int node = (int)AllocateRawSetNodes(1, 0);
		*(int*)((byte*)node + 4) = parent;
		*(int*)((byte*)node + 12) = *(int*)((byte*)src + 12);
		*(int*)((byte*)node + 16) = *(int*)((byte*)src + 16);
		*((byte*)node + 20) = *((byte*)src + 20);
		*(int*)node = CopySetNodes(*(int*)src, node, head);
		*(int*)((byte*)node + 8) = CopySetNodes(*(int*)((byte*)src + 8), node, head);
		return node;
	}

	// ---- tree walks, with the is-nil byte at offset nil ----

	static int TreeMin(int node, int nil)
	{
		while (*((byte*)*(int*)node + nil) == 0)
		{
			node = *(int*)node;
		}
		return node;
	}

	static int TreeMax(int node, int nil)
	{
		while (*((byte*)*(int*)((byte*)node + 8) + nil) == 0)
		{
			node = *(int*)((byte*)node + 8);
		}
		return node;
	}

	// ++: the in-order successor; end (the head) cannot be stepped.
	static void TreeIncrement(void* it, int nil)
	{
		int node = *(int*)((byte*)it + 4);
		if (*(int*)it == 0 || node == 0 || *((byte*)node + nil) != 0)
		{
			_invalid_parameter_noinfo();
		}
		int right = *(int*)((byte*)node + 8);
		if (*((byte*)right + nil) == 0)
		{
			node = TreeMin(right, nil);
		}
		else
		{
			int parent = *(int*)((byte*)node + 4);
			while (*((byte*)parent + nil) == 0 && node == *(int*)((byte*)parent + 8))
			{
				node = parent;
				parent = *(int*)((byte*)node + 4);
			}
			node = parent;
		}
		*(int*)((byte*)it + 4) = node;
	}

	// --: the in-order predecessor; end goes to the largest node; begin cannot be stepped.
	static void TreeDecrement(void* it, int nil)
	{
		int node = *(int*)((byte*)it + 4);
		if (*(int*)it == 0 || node == 0)
		{
			_invalid_parameter_noinfo();
		}
		if (*((byte*)node + nil) != 0)
		{
			node = *(int*)((byte*)node + 8);
			if (*((byte*)node + nil) != 0)
			{
				_invalid_parameter_noinfo();
			}
		}
		else if (*((byte*)*(int*)node + nil) == 0)
		{
			node = TreeMax(*(int*)node, nil);
		}
		else
		{
			int parent = *(int*)((byte*)node + 4);
			while (*((byte*)parent + nil) == 0 && node == *(int*)parent)
			{
				node = parent;
				parent = *(int*)((byte*)node + 4);
			}
			if (*((byte*)parent + nil) != 0)
			{
				_invalid_parameter_noinfo();
			}
			node = parent;
		}
		*(int*)((byte*)it + 4) = node;
	}

	// The node's value (+12); the head holds none.
	static byte* TreeValue(void* it, int nil)
	{
		int node = *(int*)((byte*)it + 4);
		if (*(int*)it == 0 || node == 0 || *((byte*)node + nil) != 0)
		{
			_invalid_parameter_noinfo();
		}
		return (byte*)node + 12;
	}

	// The node whose int key (+12) equals key, else the head.
	static int TreeFindInt(void* tree, int key, int nil)
	{
		int head = *(int*)((byte*)tree + 24);
		int found = head;
		for (int node = *(int*)((byte*)head + 4); *((byte*)node + nil) == 0; )
		{
			if (*(int*)((byte*)node + 12) < key)
			{
				node = *(int*)((byte*)node + 8);
			}
			else
			{
				found = node;
				node = *(int*)node;
			}
		}
		return found != head && key < *(int*)((byte*)found + 12) ? head : found;
	}

	internal static std.SetTree.const_iterator* MoveSetConstIteratorNext(std.SetTree.const_iterator* iterator) { TreeIncrement(iterator, 21); return iterator; }
	internal static std.SetTree.const_iterator* MoveSetConstIteratorPrev(std.SetTree.const_iterator* iterator) { TreeDecrement(iterator, 21); return iterator; }
	internal static std.TreeMap.const_iterator* MoveTreeConstIteratorNext(std.TreeMap.const_iterator* iterator) { TreeIncrement(iterator, 49); return iterator; }
	internal static std.TreeMap.const_iterator* MoveTreeConstIteratorPrev(std.TreeMap.const_iterator* iterator) { TreeDecrement(iterator, 49); return iterator; }
	internal static std.ToolboxMap.const_iterator* MoveToolboxMapConstIteratorNext(std.ToolboxMap.const_iterator* iterator) { TreeIncrement(iterator, 41); return iterator; }
	internal static std.ToolboxMap.const_iterator* MoveToolboxMapConstIteratorPrev(std.ToolboxMap.const_iterator* iterator) { TreeDecrement(iterator, 41); return iterator; }
	// StringScalarMapB's value (StringScalarPairB) is torn down as a string alone, like
	// StringScalarMapA's and StringScalarMapC's 32-byte values: is-nil at +45.
	internal static std.StringScalarMapB.const_iterator* MoveStringScalarMapBConstIteratorNext(std.StringScalarMapB.const_iterator* iterator) { TreeIncrement(iterator, 45); return iterator; }
	internal static std.StringScalarMapC.const_iterator* MoveStringScalarMapCConstIteratorNext(std.StringScalarMapC.const_iterator* iterator) { TreeIncrement(iterator, 45); return iterator; }

	internal static std.SetEntry* SetConstIteratorArrow(std.SetTree.const_iterator* iterator) { return (std.SetEntry*)TreeValue(iterator, 21); }
	internal static std.MapEntry* TreeConstIteratorArrow(std.TreeMap.const_iterator* iterator) { return (std.MapEntry*)TreeValue(iterator, 49); }
	internal static std.ToolboxPair* ToolboxMapConstIteratorArrow(std.ToolboxMap.const_iterator* iterator) { return (std.ToolboxPair*)TreeValue(iterator, 41); }
	internal static std.StringPair* StringMapConstIteratorArrow(std.StringMap.const_iterator* iterator) { return (std.StringPair*)TreeValue(iterator, 69); }
	internal static std.StringScalarPairB* StringScalarMapBConstIteratorArrow(std.StringScalarMapB.const_iterator* iterator) { return (std.StringScalarPairB*)TreeValue(iterator, 45); }
	internal static std.StringScalarPairA* StringScalarMapAConstIteratorArrow(std.StringScalarMapA.const_iterator* iterator) { return (std.StringScalarPairA*)TreeValue(iterator, 45); }

	// ---- tree look-ups ----

	// Lower bound of map<void*, DrawingToolbox>: the first node whose key word (unsigned) is not
	// less than *key, else the head.
	internal static std.ToolboxMapNodeBase._Node* ToolboxMapLowerBoundNode(std.ToolboxMap* map, void** key)
	{
		int head = *(int*)((byte*)map + 24);
		int found = head;
		for (int node = *(int*)((byte*)head + 4); *((byte*)node + 41) == 0; )
		{
			if (*(uint*)((byte*)node + 12) < *(uint*)key)
			{
				node = *(int*)((byte*)node + 8);
			}
			else
			{
				found = node;
				node = *(int*)node;
			}
		}
		return (std.ToolboxMapNodeBase._Node*)found;
	}

	// map<string,string>: the node whose key string (+12) equals key, else the head.
	internal static std.StringMapNodeBase._Node* FindStringMapNode(std.StringMap* map, std.basic_string* key)
	{
		int head = *(int*)((byte*)map + 24);
		int found = head;
		for (int node = *(int*)((byte*)head + 4); *((byte*)node + 69) == 0; )
		{
			if (StringLess((std.basic_string*)((byte*)node + 12), key))
			{
				node = *(int*)((byte*)node + 8);
			}
			else
			{
				found = node;
				node = *(int*)node;
			}
		}
		if (found != head && StringLess(key, (std.basic_string*)((byte*)found + 12)))
		{
			found = head;
		}
		return (std.StringMapNodeBase._Node*)found;
	}

	// IntSet is a set<int> (its value allocator, IntAllocator, holds 4-byte elements): 20-byte
	// nodes, is-nil at +17.
	internal static std.IntSetNodeBase._Node* FindIntSetNode(std.IntSet* set, int* key) { return (std.IntSetNodeBase._Node*)TreeFindInt(set, *key, 17); }
	internal static std.TreeNodeBase._Node* FindTreeNode(std.TreeMap* map, int* key) { return (std.TreeNodeBase._Node*)TreeFindInt(map, *key, 49); }
	internal static std.SetNodeBase._Node* FindSetNode(std.SetTree* map, int* key) { return (std.SetNodeBase._Node*)TreeFindInt(map, *key, 21); }

	// IntHashMap (no caller fixes more): its entries on a list (head +20), int key at node +8.
	internal static std.HashNode._Node* FindHashNode(std.IntHashMap* map, int* key)
	{
		int head = *(int*)((byte*)map + 20);
		for (int node = *(int*)head; node != head; node = *(int*)node)
		{
			if (*(int*)((byte*)node + 8) == *key)
			{
				return (std.HashNode._Node*)node;
			}
		}
		return (std.HashNode._Node*)head;
	}

	// map<string,string> clear: free every node, leave the head alone and the size 0.
	internal static void ClearStringMap(std.StringMap* map)
	{
		int head = *(int*)((byte*)map + 24);
		StringMapEraseSubtree(map, (std.StringMapNodeBase._Node*)*(int*)((byte*)head + 4));
		*(int*)head = head;
		*(int*)((byte*)head + 4) = head;
		*(int*)((byte*)head + 8) = head;
		*(int*)((byte*)map + 28) = 0;
	}

	// ---- lists ----

	static void ListIncrement(void* it)
	{
		if (*(int*)it == 0 || *(int*)((byte*)it + 4) == 0)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)((byte*)it + 4) = *(int*)*(int*)((byte*)it + 4);
	}

	internal static std.CStringList.const_iterator* MoveCStringListConstIteratorNext(std.CStringList.const_iterator* iterator) { ListIncrement(iterator); return iterator; }
	internal static std.ScalarList.const_iterator* MoveScalarListConstIteratorNext(std.ScalarList.const_iterator* iterator) { ListIncrement(iterator); return iterator; }

	// list<char*>: the value slot at node +8.
	internal static sbyte** CStringListConstIteratorValue(std.CStringList.const_iterator* iterator)
	{
		if (*(int*)iterator == 0 || *(int*)((byte*)iterator + 4) == 0)
		{
			_invalid_parameter_noinfo();
		}
		return (sbyte**)(*(int*)((byte*)iterator + 4) + 8);
	}

	// list<char*> clear: free all nodes but the head (the strings are not the list's).
	internal static void ClearCStringList(std.CStringList* list)
	{
		int head = *(int*)((byte*)list + 20);
		int node = *(int*)head;
		while (node != head)
		{
			int next = *(int*)node;
			delete((void*)node);
			node = next;
		}
		*(int*)head = head;
		*(int*)((byte*)head + 4) = head;
		*(int*)((byte*)list + 24) = 0;
	}

	// Inserts copies of the char* values of [first, last) before where.
	internal static void InsertForwardRange(std.PairList* list, std.PairList.PairListNodeRef _Where, std.PairList.PairListNodeRef _First, std.PairList.PairListNodeRef _Last, std.forward_iterator_tag tag)
	{
		if (*(int*)&_Where != *(int*)list)
		{
			_invalid_parameter_noinfo();
		}
		int where = *(int*)((byte*)&_Where + 4);
		int last = *(int*)((byte*)&_Last + 4);
		for (int src = *(int*)((byte*)&_First + 4); src != last; src = *(int*)src)
		{
			if ((uint)*(int*)((byte*)list + 24) >= GetMaxCount(list))
			{
				throw new InvalidOperationException("list<T> too long");
			}
			int node = (int)@new(12);
			int prev = *(int*)((byte*)where + 4);
			*(int*)node = where;
			*(int*)((byte*)node + 4) = prev;
			*(int*)((byte*)node + 8) = *(int*)((byte*)src + 8);
			*(int*)prev = node;
			*(int*)((byte*)where + 4) = node;
			*(int*)((byte*)list + 24) += 1;
		}
	}

	// ---- vector iterators (+4 the element pointer) ----

	static void VectorAdvance(void* it, int bytes)
	{
		if (*(int*)it == 0)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)((byte*)it + 4) += bytes;
	}

	static int VectorElement(void* it)
	{
		if (*(int*)it == 0 || *(int*)((byte*)it + 4) == 0)
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((byte*)it + 4);
	}

	internal static std.CStringVectorConstIterator* MoveCStringVectorConstIteratorNext(std.CStringVectorConstIterator* iterator) { VectorAdvance(iterator, 4); return iterator; }
	internal static std.DoubleVectorConstIterator* AdvanceDoubleVectorIterator(std.DoubleVectorConstIterator* iterator, int _Off) { VectorAdvance(iterator, _Off * 8); return iterator; }
	internal static std.X52ProPageVectorConstIterator* AdvancePointerVectorIterator(std.X52ProPageVectorConstIterator* iterator, int _Off) { VectorAdvance(iterator, _Off * 4); return iterator; }

	internal static DeviceInstance** GetDeviceIteratorElement(std.DeviceVectorConstIterator* iterator) { return (DeviceInstance**)VectorElement(iterator); }
	internal static LEDCondition** GetLedConditionIteratorElement(std.LedConditionVectorConstIterator* iterator) { return (LEDCondition**)VectorElement(iterator); }
	internal static X52ProPage** GetX52ProPageIteratorElement(std.VectorIterator* iterator) { return (X52ProPage**)VectorElement(iterator); }
	internal static sbyte** CStringVectorConstIteratorValue(std.CStringVectorConstIterator* iterator) { return (sbyte**)VectorElement(iterator); }

	internal static std.VectorIterator* ResetVectorIterator(std.VectorIterator* iterator)
	{
		*(int*)iterator = 0;
		*(int*)((byte*)iterator + 4) = 0;
		return iterator;
	}

	// ---- iterator equality: same nonzero owner, then the same position ----

	static bool IteratorsEqual(void* a, void* b)
	{
		if (*(int*)a == 0 || *(int*)a != *(int*)b)
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((byte*)a + 4) == *(int*)((byte*)b + 4);
	}

	internal static bool DeviceIteratorsEqual(std.DeviceVectorConstIterator* iterator, std.DeviceVectorConstIterator* other) { return IteratorsEqual(iterator, other); }
	internal static bool LedConditionIteratorsEqual(std.LedConditionVectorConstIterator* iterator, std.LedConditionVectorConstIterator* other) { return IteratorsEqual(iterator, other); }
	internal static bool StringMapIteratorsEqual(std.StringMap.const_iterator* iterator, std.StringMap.const_iterator* other) { return IteratorsEqual(iterator, other); }

	// ---- allocation of count elements through @new ----

	static void* Allocate(uint count, uint size)
	{
		if (count != 0 && uint.MaxValue / count < size)
		{
			throw new OutOfMemoryException("bad allocation");
		}
		return @new(count * size);
	}

	internal static std.SetNodeBase._Node* AllocateRawSetNodes(uint _Count, int _Unused) { return (std.SetNodeBase._Node*)Allocate(_Count, 24); }
	internal static std.TreeNodeBase._Node* AllocateRawTreeNodes(uint _Count, int _Unused) { return (std.TreeNodeBase._Node*)Allocate(_Count, 52); }
	internal static X52ProPage** AllocateRawX52ProPagePointers(uint _Count, int _Unused) { return (X52ProPage**)Allocate(_Count, 4); }
	internal static double* AllocateRawDoubles(uint _Count, int _Unused) { return (double*)Allocate(_Count, 8); }
	internal static std.ToolboxMapNodeBase._Node* AllocateRawToolboxMapNodes(uint _Count, int _Unused) { return (std.ToolboxMapNodeBase._Node*)Allocate(_Count, 44); }
	internal static std.StringScalarMapCNodeBase._Node* AllocateRawStringScalarMapNodes(uint _Count, int _Unused) { return (std.StringScalarMapCNodeBase._Node*)Allocate(_Count, 48); }
	internal static std.ScalarListNodeBase._Node* AllocateRawListNodes(uint _Count, int _Unused) { return (std.ScalarListNodeBase._Node*)Allocate(_Count, 12); }

	internal static void ThrowDoubleVectorTooLong() { throw new InvalidOperationException("vector<T> too long"); }
	internal static void ThrowX52ProPageVectorTooLong() { throw new InvalidOperationException("vector<T> too long"); }

	// ---- copies and fills of pointer and double ranges ----

	internal static FIPPage** UncheckedUninitializedCopyPages(FIPPage** _First, FIPPage** _Last, FIPPage** _Dest, std.PageAllocator* _Al)
	{
		return CopyBackwardPages(_First, _Last, _Dest, default, default, default);
	}

	internal static FIPLayer** UncheckedUninitializedCopyLayers(FIPLayer** _First, FIPLayer** _Last, FIPLayer** _Dest, std.LayerAllocator* _Al)
	{
		return CopyBackwardLayers(_First, _Last, _Dest, default, default, default);
	}

	internal static DeviceInstance** UncheckedUninitializedCopyDevices(DeviceInstance** _First, DeviceInstance** _Last, DeviceInstance** _Dest, std.DeviceAllocator* _Al)
	{
		return UninitializedCopyDevices(_First, _Last, _Dest, _Al, default, default);
	}

	internal static X52ProPage** UncheckedUninitializedCopyX52ProPages(X52ProPage** _First, X52ProPage** _Last, X52ProPage** _Dest, std.X52ProPageAllocator* _Al)
	{
		return UninitializedCopyX52ProPages(_First, _Last, _Dest, _Al, default, default);
	}

	// Copies the doubles between two iterators of one vector to dest; returns the end written.
	internal static double* UncheckedUninitializedCopyDoubles(std.DoubleVectorConstIterator _First, std.DoubleVectorConstIterator _Last, double* _Dest, std.DoubleAllocator* _Al)
	{
		if (*(int*)&_First == 0 || *(int*)&_First != *(int*)&_Last)
		{
			_invalid_parameter_noinfo();
		}
		double* last = (double*)*(int*)((byte*)&_Last + 4);
		for (double* p = (double*)*(int*)((byte*)&_First + 4); p != last; p++)
		{
			*_Dest++ = *p;
		}
		return _Dest;
	}

	internal static void UncheckedFillDevices(DeviceInstance** _First, uint _Count, DeviceInstance** _Val)
	{
		FillDevices(_First, _Count, _Val, default);
	}

	internal static void UncheckedFillX52ProPages(X52ProPage** _First, uint _Count, X52ProPage** _Val)
	{
		FillX52ProPages(_First, _Count, _Val, default);
	}

	// ---- msclr::auto_gcroot: whether the handle in the slot holds an object ----

	internal static bool RootedBitmapValid(msclr.BitmapAutoRoot* root)
	{
		return *(int*)root != 0 && ((GCHandle)new IntPtr(*(int*)root)).Target != null;
	}

	internal static bool RootedGraphicsValid(msclr.GraphicsAutoRoot* root)
	{
		return *(int*)root != 0 && ((GCHandle)new IntPtr(*(int*)root)).Target != null;
	}
}
