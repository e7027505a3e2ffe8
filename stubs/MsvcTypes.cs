// Stands in for the MSVC runtime: the C++ standard library and msclr types the program's
// native code names. Native layouts are 32-bit; these structs are only addressed through
// pointers into memory from Module1.@new, so no size is fixed here unless a caller needs one.
using System.Runtime.InteropServices;

namespace msclr
{
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct MutexAutoRoot { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct FalconThreadAutoRoot { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct BrushesAutoRoot { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct PensAutoRoot { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct FontsAutoRoot { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct BitmapAutoRoot { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct GraphicsAutoRoot { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct FontAutoRoot { }
}

namespace std
{
    internal struct Allocator { }
    internal struct AuxContainerAllocator { }
    internal struct ByteRef { }
    internal struct CursorA { }
    internal struct CursorB { }
    internal struct CursorC { }
    internal struct CursorD { }
    internal struct DefaultCtorA { }
    internal struct DefaultCtorB { }
    internal struct DefaultCtorC { }
    internal struct DefaultCtorD { }
    internal struct IntHashMap
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct iterator { }
    }
    internal struct HashNode
    {
        internal struct _Node { }
    }
    internal struct IteratorBase { }
    internal struct LinkSlot
    {
        internal struct _Node { }
    }
    internal struct ListBaseB { }
    internal struct ListImpl
    {
        internal struct _Node { }
    }
    internal struct ListView
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ListCursor { }
    }
    internal struct MapEntry { }
    internal struct MapPayload { }
    internal struct NodeAllocator { }
    internal struct NodeHandleBase { }
    internal struct PairList
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct PairListNodeRef { }
    }
    internal struct PairNodeReleaser { }
    internal struct RangeAdapter { }
    internal struct RawSlot { }
    internal struct SetAllocator2 { }
    internal struct SetEntry { }
    internal struct SetLinkAllocator { }
    internal struct SetNodeBase
    {
        internal struct _Node { }
    }
    internal struct SetTree
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct const_iterator { }
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct iterator { }
    }
    internal struct TreeAllocator2 { }
    internal struct TreeLinkAllocator { }
    internal struct TreeMap
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct const_iterator { }
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct iterator { }
    }
    internal struct TreeNodeBase
    {
        internal struct _Node { }
    }
    internal struct VectorBase { }
    internal struct VectorCore { }
    internal struct VectorItem { }
    internal struct VectorIterator { }
    internal struct MapEntryAllocator { }
    internal struct SetEntryAllocator { }
    internal struct _Aux_cont { }
    internal struct _Container_base_aux { }
    internal struct _Fac_node { }
    internal struct _Iterator_base_aux { }
    internal struct _Range_checked_iterator_tag { }
    internal struct _Scalar_ptr_iterator_tag { }
    internal struct _Unchanged_checked_iterator_base_type_tag { }
    internal struct _Undefined_move_tag { }
    internal struct bidirectional_iterator_tag { }
    internal struct StringVector { }
    internal struct StringScalarMapA
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct const_iterator { }
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct iterator { }
    }
    internal struct StringMap
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct const_iterator { }
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct iterator { }
    }
    internal struct IntSet
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct iterator { }
    }
    internal struct StringScalarMapB
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct const_iterator { }
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct iterator { }
    }
    internal struct ScalarList
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct const_iterator { }
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct iterator { }
    }
    internal struct StringLess { }
    internal struct IntLess { }
    internal struct LedConditionVector { }
    internal struct LedConditionVectorIterator { }
    internal struct DeviceVector { }
    internal struct DeviceVectorIterator { }
    internal struct StringScalarPairA { }
    internal struct DeviceVectorConstIterator { }
    internal struct StringPair { }
    internal struct LedConditionVectorConstIterator { }
    internal struct forward_iterator_tag { }
    internal struct LedConditionAllocator { }
    internal struct StringScalarPairB { }
    internal struct StringPairAllocator { }
    internal struct StringMapNodeBase
    {
        internal struct _Node { }
    }
    internal struct IntSetNodeBase
    {
        internal struct _Node { }
    }
    internal struct IntTreeNodeBase
    {
        internal struct _Node { }
    }
    internal struct StringScalarMapBNodeBase
    {
        internal struct _Node { }
    }
    internal struct ScalarListNodeBase
    {
        internal struct _Node { }
    }
    internal struct EmptyAllocatorA { }
    internal struct EmptyAllocatorB { }
    internal struct IntAllocator { }
    internal struct StringScalarMapANodeBase
    {
        internal struct _Node { }
    }
    internal struct StringScalarMapANodeAllocator { }
    internal struct AuxContAllocator { }
    internal struct ScalarListNodeAllocator { }
    internal struct StringScalarPairAAllocator { }
    internal struct locale
    {
        internal struct facet { }
    }
    /// <summary>
    /// Empty here, while the MSVC std::logic_error and std::runtime_error are exception classes
    /// derived from std::exception that carry a what() message.
    /// </summary>
    internal struct logic_error { }
    internal struct ToolboxMap
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct const_iterator { }
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct iterator { }
    }
    internal struct PointerLess { }
    internal struct ToolboxPair { }
    internal struct ToolboxMapNodeBase
    {
        internal struct _Node { }
    }
    internal struct ToolboxPairAllocator { }
    internal struct ToolboxNodeAllocator { }
    internal struct ToolboxNodePtrAllocator { }
    internal struct ToolboxMapIteratorBaseA { }
    internal struct ToolboxMapIteratorBaseB { }
    internal struct PageVector { }
    internal struct PageVectorIterator { }
    internal struct LayerVector { }
    internal struct LayerVectorIterator { }
    internal struct StringScalarMapC
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct const_iterator { }
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct iterator { }
    }
    internal struct StringScalarPairC { }
    internal struct PageAllocator { }
    internal struct LayerAllocator { }
    internal struct random_access_iterator_tag { }
    internal struct StringScalarMapCNodeBase
    {
        internal struct _Node { }
    }
    internal struct runtime_error { }
    internal struct DoubleVectorIterator { }
    internal struct DoubleVectorConstIterator { }
    internal struct DoubleList
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct const_iterator { }
    }
    internal struct DoubleVector { }
    internal struct DoubleAllocator { }
    internal struct DoubleListNodeBase
    {
        internal struct _Node { }
    }
    internal struct DoubleIteratorBaseA { }
    internal struct DoubleIteratorBaseB { }
    internal struct DoubleIteratorBaseC { }
    internal struct DoubleIteratorBaseD { }
    internal struct X52ProPageVectorConstIterator { }
    internal struct X52ProPageVector { }
    internal struct DeviceAllocator { }
    internal struct StringScalarPairCAllocator { }
    internal struct X52ProPageVectorIterator { }
    internal struct StringScalarMapANodePtrAllocator { }
    internal struct StringScalarMapCNodeAllocator { }
    internal struct StringScalarMapCNodePtrAllocator { }
    internal struct X52ProPageAllocator { }
    internal struct X52ProPageIteratorBaseA { }
    internal struct X52ProPageIteratorBaseB { }
    internal struct CStringVector { }
    internal struct CStringList
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct const_iterator { }
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct iterator { }
    }
    internal struct CStringVectorIterator { }
    internal struct CStringVectorConstIterator { }
    internal struct CStringListNodeBase
    {
        internal struct _Node { }
    }
}
// msclr's gcroot/auto_gcroot slots in the global namespace: one GCHandle, stored as an int.
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct BitmapRoot { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct GraphicsRoot { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct PointsRoot { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct BrushesRoot { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct PensRoot { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct FontsRoot { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct PointFsRoot { }

// C++/CLI start-up support.
namespace CrtImplementationDetails
{
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct LanguageSupport { }
    internal class ThisModule { }
    internal class Progress
    {
        internal enum State { NotStarted, Started, Finished }
    }
}
// Holds the GCHandle of the module-load failure message (StringRootInit to StringRootGet).
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct StringRoot { }
internal enum __enative_startup_state { __uninitialized, __initializing, __initialized }

// Windows types.
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct _GUID { }
internal struct timeval
{
    public int tv_sec;
    public int tv_usec;
}
