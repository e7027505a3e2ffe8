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
	// ---- std::string (std.RawBlock, 28 bytes): +4 inline buffer or char*, +20 size, +24 capacity ----

	// Frees a heap buffer and leaves the empty inline string.
	internal static void egh(std.RawBlock* a)
	{
		if (*(int*)((byte*)a + 24) >= 16)
		{
			delete((void*)*(int*)((byte*)a + 4));
		}
		*(int*)((byte*)a + 24) = 15;
		*(int*)((byte*)a + 20) = 0;
		*((byte*)a + 4) = 0;
	}

	// Assigns b's characters to a, growing a's buffer when they do not fit.
	internal static std.RawBlock* egg(std.RawBlock* a, std.RawBlock* b)
	{
		if (a == b)
		{
			return a;
		}
		int size = *(int*)((byte*)b + 20);
		if (*(int*)((byte*)a + 24) < 15)
		{
			// Never built (zeroed memory): the inline buffer is there to use.
			*(int*)((byte*)a + 24) = 15;
		}
		if (size > *(int*)((byte*)a + 24))
		{
			int capacity = size | 15;
			int buffer = (int)@new((uint)capacity + 1);
			if (*(int*)((byte*)a + 24) >= 16)
			{
				delete((void*)*(int*)((byte*)a + 4));
			}
			*(int*)((byte*)a + 4) = buffer;
			*(int*)((byte*)a + 24) = capacity;
		}
		sbyte* src = egi(b);
		sbyte* dst = egi(a);
		for (int i = 0; i < size; i++)
		{
			dst[i] = src[i];
		}
		dst[size] = 0;
		*(int*)((byte*)a + 20) = size;
		return a;
	}

	// c_str: the heap buffer when the capacity is 16 or more, else the inline one.
	internal static sbyte* egi(std.RawBlock* a)
	{
		if (*(int*)((byte*)a + 24) >= 16)
		{
			return (sbyte*)*(int*)((byte*)a + 4);
		}
		return (sbyte*)((byte*)a + 4);
	}

	// a < b, comparing unsigned bytes; a proper prefix is less.
	internal static bool egx(std.RawBlock* a, std.RawBlock* b)
	{
		int sizeA = *(int*)((byte*)a + 20);
		int sizeB = *(int*)((byte*)b + 20);
		byte* pa = (byte*)egi(a);
		byte* pb = (byte*)egi(b);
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
	internal static void cll(std.gm._Node* a)
	{
		egh((std.RawBlock*)((byte*)a + 40));
		egh((std.RawBlock*)((byte*)a + 12));
	}

	// TreeMap node: the MapEntry at +12 holds a set (SetTree) at +4; bit 0 of b also frees the node.
	internal static void* efv(std.TreeNodeBase._Node* a, uint b)
	{
		std.SetTree* set = (std.SetTree*)((byte*)a + 16);
		int head = *(int*)((byte*)set + 24);
		if (head != 0)
		{
			DestroySetTree(set, (std.SetNodeBase._Node*)*(int*)((byte*)head + 4));
			delete((void*)head);
			*(int*)((byte*)set + 24) = 0;
			*(int*)((byte*)set + 28) = 0;
		}
		if ((b & 1u) != 0)
		{
			delete((void*)a);
		}
		return (void*)a;
	}

	// Set assignment: a gets copies of b's entries (SetEntry: int key, char*). A tree never built
	// (head 0) gets its head and owner word first.
	internal static std.SetTree* ech(std.SetTree* a, std.SetTree* b)
	{
		if (a == b)
		{
			return a;
		}
		int head = *(int*)((byte*)a + 24);
		if (head == 0)
		{
			head = (int)efp(1, 0);
			*((byte*)head + 20) = 1;
			*((byte*)head + 21) = 1;
			*(int*)((byte*)a + 24) = head;
			if (*(int*)a == 0)
			{
				*(int*)a = (int)a;
			}
		}
		else
		{
			DestroySetTree(a, (std.SetNodeBase._Node*)*(int*)((byte*)head + 4));
		}
		int bHead = *(int*)((byte*)b + 24);
		int root = bHead == 0 ? head : CopySetNodes(*(int*)((byte*)bHead + 4), head, head);
		*(int*)((byte*)head + 4) = root;
		*(int*)head = root == head ? head : TreeMin(root, 21);
		*(int*)((byte*)head + 8) = root == head ? head : TreeMax(root, 21);
		*(int*)((byte*)a + 28) = bHead == 0 ? 0 : *(int*)((byte*)b + 28);
		return a;
	}

	// Copies the subtree at src (set nodes, is-nil at +21) under parent; nil links become head.
	static int CopySetNodes(int src, int parent, int head)
	{
		if (*((byte*)src + 21) != 0)
		{
			return head;
		}
		int node = (int)efp(1, 0);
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

	internal static std.SetTree.const_iterator* eee(std.SetTree.const_iterator* a) { TreeIncrement(a, 21); return a; }
	internal static std.SetTree.const_iterator* eed(std.SetTree.const_iterator* a) { TreeDecrement(a, 21); return a; }
	internal static std.TreeMap.const_iterator* eeb(std.TreeMap.const_iterator* a) { TreeIncrement(a, 49); return a; }
	internal static std.TreeMap.const_iterator* eea(std.TreeMap.const_iterator* a) { TreeDecrement(a, 49); return a; }
	internal static std.ou.const_iterator* cvt(std.ou.const_iterator* a) { TreeIncrement(a, 41); return a; }
	internal static std.ou.const_iterator* cvu(std.ou.const_iterator* a) { TreeDecrement(a, 41); return a; }
	// dm's value (fu) is torn down as a string alone, like cy's and qn's 32-byte values: is-nil at +45.
	internal static std.dm.const_iterator* cgw(std.dm.const_iterator* a) { TreeIncrement(a, 45); return a; }
	internal static std.qn.const_iterator* dqu(std.qn.const_iterator* a) { TreeIncrement(a, 45); return a; }

	internal static std.SetEntry* ecv(std.SetTree.const_iterator* a) { return (std.SetEntry*)TreeValue(a, 21); }
	internal static std.MapEntry* ecr(std.TreeMap.const_iterator* a) { return (std.MapEntry*)TreeValue(a, 49); }
	internal static std.oy* cvc(std.ou.const_iterator* a) { return (std.oy*)TreeValue(a, 41); }
	internal static std.fk* ccy(std.dk.const_iterator* a) { return (std.fk*)TreeValue(a, 69); }
	internal static std.fu* ccb(std.dm.const_iterator* a) { return (std.fu*)TreeValue(a, 45); }
	internal static std.fh* cbu(std.cy.const_iterator* a) { return (std.fh*)TreeValue(a, 45); }

	// ---- tree look-ups ----

	// Lower bound of map<void*, DrawingToolbox>: the first node whose key word (unsigned) is not
	// less than *key, else the head.
	internal static std.pb._Node* cuu(std.ou* a, void** key)
	{
		int head = *(int*)((byte*)a + 24);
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
		return (std.pb._Node*)found;
	}

	// map<string,string>: the node whose key string (+12) equals key, else the head.
	internal static std.gm._Node* bzj(std.dk* a, std.RawBlock* key)
	{
		int head = *(int*)((byte*)a + 24);
		int found = head;
		for (int node = *(int*)((byte*)head + 4); *((byte*)node + 69) == 0; )
		{
			if (egx((std.RawBlock*)((byte*)node + 12), key))
			{
				node = *(int*)((byte*)node + 8);
			}
			else
			{
				found = node;
				node = *(int*)node;
			}
		}
		if (found != head && egx(key, (std.RawBlock*)((byte*)found + 12)))
		{
			found = head;
		}
		return (std.gm._Node*)found;
	}

	// dl is a set<int> (its value allocator, hp, holds 4-byte elements): 20-byte nodes, is-nil at +17.
	internal static std.gn._Node* cac(std.dl* a, int* key) { return (std.gn._Node*)TreeFindInt(a, *key, 17); }
	internal static std.TreeNodeBase._Node* ebv(std.TreeMap* a, int* key) { return (std.TreeNodeBase._Node*)TreeFindInt(a, *key, 49); }
	internal static std.SetNodeBase._Node* eck(std.SetTree* a, int* key) { return (std.SetNodeBase._Node*)TreeFindInt(a, *key, 21); }

	// GoContainer (no caller fixes more): its entries on a list (head +20), int key at node +8.
	internal static std.HashNode._Node* ebk(std.GoContainer* a, int* key)
	{
		int head = *(int*)((byte*)a + 20);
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
	internal static void brc(std.dk* a)
	{
		int head = *(int*)((byte*)a + 24);
		buk(a, (std.gm._Node*)*(int*)((byte*)head + 4));
		*(int*)head = head;
		*(int*)((byte*)head + 4) = head;
		*(int*)((byte*)head + 8) = head;
		*(int*)((byte*)a + 28) = 0;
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

	internal static std.vw.vx* dwy(std.vw.vx* a) { ListIncrement(a); return a; }
	internal static std.dr.ds* cef(std.dr.ds* a) { ListIncrement(a); return a; }

	// list<char*>: the value slot at node +8.
	internal static sbyte** dwh(std.vw.vx* a)
	{
		if (*(int*)a == 0 || *(int*)((byte*)a + 4) == 0)
		{
			_invalid_parameter_noinfo();
		}
		return (sbyte**)(*(int*)((byte*)a + 4) + 8);
	}

	// list<char*> clear: free all nodes but the head (the strings are not the list's).
	internal static void dwu(std.vw* a)
	{
		int head = *(int*)((byte*)a + 20);
		int node = *(int*)head;
		while (node != head)
		{
			int next = *(int*)node;
			delete((void*)node);
			node = next;
		}
		*(int*)head = head;
		*(int*)((byte*)head + 4) = head;
		*(int*)((byte*)a + 24) = 0;
	}

	// Inserts copies of the char* values of [first, last) before where.
	internal static void dxp(std.PairList* a, std.PairList.PairListNodeRef _Where, std.PairList.PairListNodeRef _First, std.PairList.PairListNodeRef _Last, std.forward_iterator_tag tag)
	{
		if (*(int*)&_Where != *(int*)a)
		{
			_invalid_parameter_noinfo();
		}
		int where = *(int*)((byte*)&_Where + 4);
		int last = *(int*)((byte*)&_Last + 4);
		for (int src = *(int*)((byte*)&_First + 4); src != last; src = *(int*)src)
		{
			if ((uint)*(int*)((byte*)a + 24) >= GetMaxCount(a))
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
			*(int*)((byte*)a + 24) += 1;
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

	internal static std.wa* dwr(std.wa* a) { VectorAdvance(a, 4); return a; }
	internal static std.sy* djd(std.sy* a, int _Off) { VectorAdvance(a, _Off * 8); return a; }
	internal static std.ui* dro(std.ui* a, int _Off) { VectorAdvance(a, _Off * 4); return a; }

	internal static DeviceInstance** bwt(std.fi* a) { return (DeviceInstance**)VectorElement(a); }
	internal static LEDCondition** byj(std.fl* a) { return (LEDCondition**)VectorElement(a); }
	internal static X52ProPage** ebe(std.VectorIterator* a) { return (X52ProPage**)VectorElement(a); }
	internal static sbyte** dwc(std.wa* a) { return (sbyte**)VectorElement(a); }

	internal static std.VectorIterator* ecy(std.VectorIterator* a)
	{
		*(int*)a = 0;
		*(int*)((byte*)a + 4) = 0;
		return a;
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

	internal static bool bwu(std.fi* a, std.fi* b) { return IteratorsEqual(a, b); }
	internal static bool byk(std.fl* a, std.fl* b) { return IteratorsEqual(a, b); }
	internal static bool bxz(std.dk.const_iterator* a, std.dk.const_iterator* b) { return IteratorsEqual(a, b); }

	// ---- allocation of count elements through @new ----

	static void* Allocate(uint count, uint size)
	{
		if (count != 0 && uint.MaxValue / count < size)
		{
			throw new OutOfMemoryException("bad allocation");
		}
		return @new(count * size);
	}

	internal static std.SetNodeBase._Node* efp(uint _Count, int _Unused) { return (std.SetNodeBase._Node*)Allocate(_Count, 24); }
	internal static std.TreeNodeBase._Node* efm(uint _Count, int _Unused) { return (std.TreeNodeBase._Node*)Allocate(_Count, 52); }
	internal static X52ProPage** dsl(uint _Count, int _Unused) { return (X52ProPage**)Allocate(_Count, 4); }
	internal static double* dji(uint _Count, int _Unused) { return (double*)Allocate(_Count, 8); }
	internal static std.pb._Node* cwk(uint _Count, int _Unused) { return (std.pb._Node*)Allocate(_Count, 44); }
	internal static std.rb._Node* dsp(uint _Count, int _Unused) { return (std.rb._Node*)Allocate(_Count, 48); }
	internal static std.gq._Node* dxi(uint _Count, int _Unused) { return (std.gq._Node*)Allocate(_Count, 12); }

	internal static void diy() { throw new InvalidOperationException("vector<T> too long"); }
	internal static void dqp() { throw new InvalidOperationException("vector<T> too long"); }

	// ---- copies and fills of pointer and double ranges ----

	internal static FIPPage** dfj(FIPPage** _First, FIPPage** _Last, FIPPage** _Dest, std.qp* _Al)
	{
		return CopyBackwardPages(_First, _Last, _Dest, default, default, default);
	}

	internal static FIPLayer** dfk(FIPLayer** _First, FIPLayer** _Last, FIPLayer** _Dest, std.qt* _Al)
	{
		return CopyBackwardLayers(_First, _Last, _Dest, default, default, default);
	}

	internal static DeviceInstance** dtx(DeviceInstance** _First, DeviceInstance** _Last, DeviceInstance** _Dest, std.ul* _Al)
	{
		return dtz(_First, _Last, _Dest, _Al, default, default);
	}

	internal static X52ProPage** dty(X52ProPage** _First, X52ProPage** _Last, X52ProPage** _Dest, std.vi* _Al)
	{
		return dua(_First, _Last, _Dest, _Al, default, default);
	}

	// Copies the doubles between two iterators of one vector to dest; returns the end written.
	internal static double* djq(std.sy _First, std.sy _Last, double* _Dest, std.tc* _Al)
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

	internal static void dtn(DeviceInstance** _First, uint _Count, DeviceInstance** _Val)
	{
		dtu(_First, _Count, _Val, default);
	}

	internal static void dto(X52ProPage** _First, uint _Count, X52ProPage** _Val)
	{
		dtw(_First, _Count, _Val, default);
	}

	// ---- msclr::auto_gcroot: whether the handle in the slot holds an object ----

	internal static bool czl(msclr.qf* a)
	{
		return *(int*)a != 0 && ((GCHandle)new IntPtr(*(int*)a)).Target != null;
	}

	internal static bool czm(msclr.qg* a)
	{
		return *(int*)a != 0 && ((GCHandle)new IntPtr(*(int*)a)).Target != null;
	}
}
