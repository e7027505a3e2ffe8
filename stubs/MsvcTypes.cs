// Stands in for the MSVC runtime: the C++ standard library and msclr types the program's
// native code names. Native layouts are 32-bit; these structs are only addressed through
// pointers into memory from Module1.@new, so no size is fixed here unless a caller needs one.
using System.Runtime.InteropServices;

namespace msclr
{
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct fe { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct fg { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct mw { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct mx { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct my { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct qf { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct qg { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ql { }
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
    internal struct GoContainer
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
    internal struct XJoint { }
    internal struct XZone { }
    internal struct _Aux_cont { }
    internal struct _Container_base_aux { }
    internal struct _Fac_node { }
    internal struct _Iterator_base_aux { }
    internal struct _Range_checked_iterator_tag { }
    internal struct _Scalar_ptr_iterator_tag { }
    internal struct _Unchanged_checked_iterator_base_type_tag { }
    internal struct _Undefined_move_tag { }
    internal struct bidirectional_iterator_tag { }
    internal struct cx { }
    internal struct cy
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct const_iterator { }
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct iterator { }
    }
    internal struct dk
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct const_iterator { }
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct iterator { }
    }
    internal struct dl
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct iterator { }
    }
    internal struct dm
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct const_iterator { }
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct iterator { }
    }
    internal struct dr
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ds { }
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct du { }
    }
    internal struct ea { }
    internal struct eb { }
    internal struct es { }
    internal struct et { }
    internal struct fb { }
    internal struct fc { }
    internal struct fh { }
    internal struct fi { }
    internal struct fk { }
    internal struct fl { }
    internal struct forward_iterator_tag { }
    internal struct fq { }
    internal struct fu { }
    internal struct ga { }
    internal struct gm
    {
        internal struct _Node { }
    }
    internal struct gn
    {
        internal struct _Node { }
    }
    internal struct go
    {
        internal struct _Node { }
    }
    internal struct gp
    {
        internal struct _Node { }
    }
    internal struct gq
    {
        internal struct _Node { }
    }
    internal struct gz { }
    internal struct hh { }
    internal struct hp { }
    internal struct ii
    {
        internal struct _Node { }
    }
    internal struct ij { }
    internal struct ja { }
    internal struct jn { }
    internal struct kw { }
    internal struct locale
    {
        internal struct facet { }
    }
    internal struct logic_error { }
    internal struct ou
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct const_iterator { }
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct iterator { }
    }
    internal struct ov { }
    internal struct oy { }
    internal struct pb
    {
        internal struct _Node { }
    }
    internal struct pd { }
    internal struct pn { }
    internal struct po { }
    internal struct pp { }
    internal struct pq { }
    internal struct qh { }
    internal struct qi { }
    internal struct qj { }
    internal struct qk { }
    internal struct qn
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct const_iterator { }
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct iterator { }
    }
    internal struct qo { }
    internal struct qp { }
    internal struct qt { }
    internal struct random_access_iterator_tag { }
    internal struct rb
    {
        internal struct _Node { }
    }
    internal struct runtime_error { }
    internal struct sx { }
    internal struct sy { }
    internal struct sz
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ta { }
    }
    internal struct tb { }
    internal struct tc { }
    internal struct ti
    {
        internal struct _Node { }
    }
    internal struct tk { }
    internal struct tl { }
    internal struct tn { }
    internal struct to { }
    internal struct ui { }
    internal struct uk { }
    internal struct ul { }
    internal struct uv { }
    internal struct vd { }
    internal struct ve { }
    internal struct vg { }
    internal struct vh { }
    internal struct vi { }
    internal struct vl { }
    internal struct vm { }
    internal struct vv { }
    internal struct vw
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct vx { }
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct vy { }
    }
    internal struct vz { }
    internal struct wa { }
    internal struct we
    {
        internal struct _Node { }
    }
}
// msclr's gcroot/auto_gcroot slots in the global namespace: one GCHandle, stored as an int.
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct mv { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct mz { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct na { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct nb { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct nc { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct nd { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ox { }

// C++/CLI start-up support.
namespace f
{
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct LanguageSupport { }
    internal class ThisModule { }
    internal class Progress
    {
        internal enum State { NotStarted, Started, Finished }
    }
}
// Holds the GCHandle of the module-load failure message (bmw..bmz).
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct j { }
internal enum __enative_startup_state { __uninitialized, __initializing, __initialized }

// Windows types.
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct _GUID { }
internal struct timeval
{
    public int tv_sec;
    public int tv_usec;
}
