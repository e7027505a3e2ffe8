/*
 * Bridges native structures and managed objects, and holds small drawing and container helpers.
 * Each Root helper keeps a GCHandle's value in the first 32-bit word of a native struct. Init
 * allocates the handle, Assign or the AutoRoot Reset swaps its target, Get and Arrow read the
 * target back, and Free releases the handle and zeroes the word, so the calls must run in that
 * order. The Toolbox map helpers walk a linked tree reached from a head node stored at map offset
 * 24. Each node holds left, parent and right links, a key word with a DrawingToolbox, and two flag
 * bytes. Page and layer vector helpers read begin and end pointers at offsets 12 and 16, and the
 * remaining methods scale point arrays and derive a flight path heading from FlightData angles.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using F4SharedMem;
using F4TexSharedMem;
using msclr;
using std;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;

internal partial class Module1
{
    /// <summary>
    /// Native double fabs from the C runtime. A float argument binds to the managed fabs(float)
    /// overload further down instead, so only double callers reach this import.
    /// </summary>
    [DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern double fabs(double p0);

    /// <summary>
    /// Native double atan2 taking (y, x) in that order. A call with two float arguments binds to
    /// the managed atan2(float, float) overload instead.
    /// </summary>
    [DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern double atan2(double p0, double p1);

    /// <summary>
    /// Returns a pointer into str at the first occurrence of sub, or null if there is none. Both
    /// arguments must be null-terminated byte strings that stay in place for the call.
    /// </summary>
    [DllImport("msvcrt.dll", EntryPoint = "strstr", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* CrtStrstr(sbyte* str, sbyte* sub);

    /// <summary>
    /// c is passed as an int; the result points into str at the first matching byte, or is null.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* strchr(sbyte* str, int c);

    /// <summary>
    /// Parses leading decimal digits of a null-terminated byte string into an int.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int atoi(sbyte* str);

    /// <summary>
    /// Reads the first 32-bit word of root as a GCHandle value and returns its target, giving the
    /// same result as FontsAutoRootGet. If the word is zero, as it is after a Free, converting it
    /// to a GCHandle throws InvalidOperationException.
    /// </summary>
    internal static unsafe Dictionary<int, Font> FontsAutoRootArrow(msclr.FontsAutoRoot* root)
    {
        return (Dictionary<int, Font>)((GCHandle)new IntPtr((void*)(*(uint*)root))).Target;
    }

    internal static unsafe Dictionary<int, Font> FontsAutoRootGet(msclr.FontsAutoRoot* root)
    {
        return (Dictionary<int, Font>)((GCHandle)new IntPtr((void*)(*(uint*)root))).Target;
    }

    /// <summary>
    /// Allocates a normal handle with a null target. It only reserves the slot; GraphicsRootAssign
    /// fills it later, and GraphicsRootFree must eventually release it.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe GraphicsRoot* GraphicsRootInit(GraphicsRoot* root)
    {
        *(int*)root = (int)((IntPtr)GCHandle.Alloc(null)).ToPointer();
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe void GraphicsRootFree(GraphicsRoot* root)
    {
        // The handle is rebuilt from the stored word, so freeing it here invalidates every other
        // copy of that word.
        GCHandle handle = (GCHandle)new IntPtr((void*)(*(uint*)root));
        handle.Free();
        *(int*)root = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe GraphicsRoot* GraphicsRootAssign(GraphicsRoot* root, System.Drawing.Graphics value)
    {
        GCHandle handle = (GCHandle)new IntPtr((void*)(*(uint*)root));
        // Only the target is replaced. The Graphics previously held is not disposed here, unlike
        // the AutoRoot Reset helpers, which dispose an IDisposable target first.
        handle.Target = value;
        return root;
    }

    internal static unsafe System.Drawing.Graphics GraphicsRootGet(GraphicsRoot* root)
    {
        // Returns null while no Graphics has been assigned after GraphicsRootInit.
        return (System.Drawing.Graphics)((GCHandle)new IntPtr((void*)(*(uint*)root))).Target;
    }

    /// <summary>
    /// Same allocate-with-null pattern as GraphicsRootInit, for a Point array.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe PointsRoot* PointsRootInit(PointsRoot* root)
    {
        *(int*)root = (int)((IntPtr)GCHandle.Alloc(null)).ToPointer();
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe void PointsRootFree(PointsRoot* root)
    {
        // Zeroing the word after Free makes a later Get or Assign throw instead of reusing a
        // released handle value.
        GCHandle handle = (GCHandle)new IntPtr((void*)(*(uint*)root));
        handle.Free();
        *(int*)root = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe PointsRoot* PointsRootAssign(PointsRoot* root, Point[] value)
    {
        GCHandle handle = (GCHandle)new IntPtr((void*)(*(uint*)root));
        handle.Target = value;
        return root;
    }

    internal static unsafe System.Drawing.Point[] PointsRootGet(PointsRoot* root)
    {
        // The cast succeeds for null, so an unassigned root yields a null array rather than an
        // exception.
        return (Point[])((GCHandle)new IntPtr((void*)(*(uint*)root))).Target;
    }

    /// <summary>
    /// Routes through BrushesAutoRootReset, so assigning the dictionary that is already held does
    /// nothing.
    /// </summary>
    internal static unsafe msclr.BrushesAutoRoot* BrushesAutoRootAssign(msclr.BrushesAutoRoot* root, Dictionary<Color, Brush> _right)
    {
        BrushesAutoRootReset(root, _right);
        return root;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool BrushesAutoRootValid(msclr.BrushesAutoRoot* root)
    {
        // Valid means the handle's target is non-null. The handle word itself must be non-zero,
        // otherwise the conversion throws before the check.
        GCHandle handle = (GCHandle)new IntPtr((void*)(*(uint*)root));
        int valid;
        if (handle.Target != null)
        {
            valid = 1;
        }
        else
        {
            valid = 0;
        }
        return valid != 0;
    }

    /// <summary>
    /// Unlike the Init helpers that start with null, this one stores value at once. The normal
    /// handle keeps the dictionary alive for as long as the native word holds it.
    /// </summary>
    internal static unsafe BrushesRoot* BrushesRootInit(BrushesRoot* root, Dictionary<Color, Brush> value)
    {
        *(int*)root = (int)((IntPtr)GCHandle.Alloc(value)).ToPointer();
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe void BrushesRootFree(BrushesRoot* root)
    {
        // After this the word is zero, and BrushesRootGet would throw on it.
        GCHandle handle = (GCHandle)new IntPtr((void*)(*(uint*)root));
        handle.Free();
        *(int*)root = 0;
    }

    internal static unsafe Dictionary<Color, Brush> BrushesRootGet(BrushesRoot* root)
    {
        // Returns whatever dictionary was last stored by BrushesRootInit or BrushesRootAssign.
        return (Dictionary<Color, Brush>)((GCHandle)new IntPtr((void*)(*(uint*)root))).Target;
    }

    /// <summary>
    /// Same delegation as BrushesAutoRootAssign, for the pen dictionary.
    /// </summary>
    internal static unsafe msclr.PensAutoRoot* PensAutoRootAssign(msclr.PensAutoRoot* root, Dictionary<Color, Pen> _right)
    {
        PensAutoRootReset(root, _right);
        return root;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PensAutoRootValid(msclr.PensAutoRoot* root)
    {
        GCHandle handle = (GCHandle)new IntPtr((void*)(*(uint*)root));
        int valid;
        if (handle.Target != null)
        {
            valid = 1;
        }
        else
        {
            valid = 0;
        }
        return valid != 0;
    }

    internal static unsafe PensRoot* PensRootInit(PensRoot* root, Dictionary<Color, Pen> value)
    {
        *(int*)root = (int)((IntPtr)GCHandle.Alloc(value)).ToPointer();
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe void PensRootFree(PensRoot* root)
    {
        GCHandle handle = (GCHandle)new IntPtr((void*)(*(uint*)root));
        handle.Free();
        *(int*)root = 0;
    }

    internal static unsafe Dictionary<Color, Pen> PensRootGet(PensRoot* root)
    {
        // Same handle-word read as the other Get helpers; a zero word throws.
        return (Dictionary<Color, Pen>)((GCHandle)new IntPtr((void*)(*(uint*)root))).Target;
    }

    /// <summary>
    /// Same delegation as BrushesAutoRootAssign, for the font dictionary.
    /// </summary>
    internal static unsafe msclr.FontsAutoRoot* FontsAutoRootAssign(msclr.FontsAutoRoot* root, Dictionary<int, Font> _right)
    {
        FontsAutoRootReset(root, _right);
        return root;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool FontsAutoRootValid(msclr.FontsAutoRoot* root)
    {
        GCHandle handle = (GCHandle)new IntPtr((void*)(*(uint*)root));
        int valid;
        if (handle.Target != null)
        {
            valid = 1;
        }
        else
        {
            valid = 0;
        }
        return valid != 0;
    }

    /// <summary>
    /// The handle holds value from the start; the caller must pair this with FontsRootFree.
    /// </summary>
    internal static unsafe FontsRoot* FontsRootInit(FontsRoot* root, Dictionary<int, Font> value)
    {
        *(int*)root = (int)((IntPtr)GCHandle.Alloc(value)).ToPointer();
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe void FontsRootFree(FontsRoot* root)
    {
        GCHandle handle = (GCHandle)new IntPtr((void*)(*(uint*)root));
        handle.Free();
        *(int*)root = 0;
    }

    internal static unsafe Dictionary<int, Font> FontsRootGet(FontsRoot* root)
    {
        return (Dictionary<int, Font>)((GCHandle)new IntPtr((void*)(*(uint*)root))).Target;
    }

    internal static unsafe void BrushesAutoRootReset(msclr.BrushesAutoRoot* root, Dictionary<Color, Brush> _new_ptr)
    {
        IDisposable disposable;
        // The targets are compared by reference. Passing the currently held dictionary skips both
        // the dispose and the replace steps, so a live object is never disposed and then kept.
        if (((GCHandle)new IntPtr((void*)(*(uint*)root))).Target != _new_ptr)
        {
            // The old target is disposed only if it implements IDisposable. A Dictionary does not,
            // so the brushes inside it are not disposed by this step.
            if (BrushesAutoRootValid(root))
            {
                GCHandle oldHandle = (GCHandle)new IntPtr((void*)(*(uint*)root));
                disposable = oldHandle.Target as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            // The handle is rebuilt after the dispose step and its target is set to the new
            // dictionary, which may be null.
            GCHandle handle = (GCHandle)new IntPtr((void*)(*(uint*)root));
            handle.Target = _new_ptr;
        }
    }

    internal static unsafe void PensAutoRootReset(msclr.PensAutoRoot* root, Dictionary<Color, Pen> _new_ptr)
    {
        IDisposable disposable;
        // Same reference check as BrushesAutoRootReset, so re-assigning the same pen dictionary is
        // a no-op.
        if (((GCHandle)new IntPtr((void*)(*(uint*)root))).Target != _new_ptr)
        {
            if (PensAutoRootValid(root))
            {
                GCHandle oldHandle = (GCHandle)new IntPtr((void*)(*(uint*)root));
                disposable = oldHandle.Target as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            GCHandle handle = (GCHandle)new IntPtr((void*)(*(uint*)root));
            handle.Target = _new_ptr;
        }
    }

    internal static unsafe void FontsAutoRootReset(msclr.FontsAutoRoot* root, Dictionary<int, Font> _new_ptr)
    {
        IDisposable disposable;
        // Same reference check and dispose-then-replace order as the other Reset helpers, applied
        // to the font dictionary.
        if (((GCHandle)new IntPtr((void*)(*(uint*)root))).Target != _new_ptr)
        {
            if (FontsAutoRootValid(root))
            {
                GCHandle oldHandle = (GCHandle)new IntPtr((void*)(*(uint*)root));
                disposable = oldHandle.Target as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            GCHandle handle = (GCHandle)new IntPtr((void*)(*(uint*)root));
            handle.Target = _new_ptr;
        }
    }

    [DebuggerStepThrough]
    internal static unsafe BrushesRoot* BrushesRootAssign(BrushesRoot* root, Dictionary<Color, Brush> value)
    {
        GCHandle handle = (GCHandle)new IntPtr((void*)(*(uint*)root));
        // Plain target swap with no dispose step, so the old dictionary only stays reachable if
        // another reference holds it.
        handle.Target = value;
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe PensRoot* PensRootAssign(PensRoot* root, Dictionary<Color, Pen> value)
    {
        GCHandle handle = (GCHandle)new IntPtr((void*)(*(uint*)root));
        handle.Target = value;
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe FontsRoot* FontsRootAssign(FontsRoot* root, Dictionary<int, Font> value)
    {
        GCHandle handle = (GCHandle)new IntPtr((void*)(*(uint*)root));
        handle.Target = value;
        return root;
    }

    /// <summary>
    /// Managed float overloads: each computes in double through System.Math and casts the result
    /// back to float.
    /// </summary>
    internal static float fabsf(float _X)
    {
        return (float)System.Math.Abs(_X);
    }

    internal static float atan2f(float _Y, float _X)
    {
        return (float)System.Math.Atan2(_Y, _X);
    }

    /// <summary>
    /// Result is in radians in the range -pi to pi; for example atan2(1, 1) gives about 0.785.
    /// </summary>
    internal static float atan2(float _Y, float _X)
    {
        return (float)System.Math.Atan2(_Y, _X);
    }

    internal static float fabs(float _X)
    {
        return (float)System.Math.Abs(_X);
    }

    /// <summary>
    /// Maps points in place from unit coordinates into the rectangle (x, y, w, h): scale first,
    /// then offset. For example, (0.5, 0.25) with x 10, y 20, w 100 and h 40 becomes (60, 30). The
    /// output pointer is not read.
    /// </summary>
    internal static unsafe void ScalePoints(FalconOutput* output, PointF[] points, float x, float y, float w, float h)
    {
        for (int i = 0; i < points.Length; i++)
        {
            // The multiply must come before the add; swapping them would scale the offset too.
            points[i].X = (float)(points[i].X * (double)w);
            points[i].Y = (float)(points[i].Y * (double)h);
            points[i].X = (float)(points[i].X + (double)x);
            points[i].Y = (float)(points[i].Y + (double)y);
        }
    }

    /// <summary>
    /// Exact inverse of ScalePoints: subtract the offset, then divide. (60, 30) with the same
    /// rectangle returns (0.5, 0.25). A zero w or h gives Infinity or NaN, because float division
    /// does not throw.
    /// </summary>
    internal static unsafe void UnscalePoints(FalconOutput* output, PointF[] points, float x, float y, float w, float h)
    {
        for (int i = 0; i < points.Length; i++)
        {
            points[i].X = (float)(points[i].X - (double)x);
            points[i].Y = (float)(points[i].Y - (double)y);
            points[i].X = (float)(points[i].X / (double)w);
            points[i].Y = (float)(points[i].Y / (double)h);
        }
    }

    /// <summary>
    /// Adds a sideslip and angle-of-attack correction to yaw, rotated by roll and divided by
    /// cos(gamma). With roll 0 the result is yaw plus the converted beta over cos(gamma); with roll
    /// at 90 degrees the beta term drops out and the converted alpha is subtracted instead.
    /// </summary>
    internal static unsafe float GetFlightPathHeading(FalconOutput* output, FlightData fd)
    {
        float heading;
        // Only an exact zero cosine falls back to plain yaw. Gamma close to plus or minus 90
        // degrees still takes the division, so a very small cosine can make the correction term
        // very large.
        if ((float)System.Math.Cos(fd.gamma) != 0)
        {
            float cosRoll = (float)System.Math.Cos(fd.roll);
            float sinRoll = (float)System.Math.Sin(fd.roll);
            float cosGamma = (float)System.Math.Cos(fd.gamma);
            // beta and alpha go through ToRadians before they are combined, while yaw is added
            // unchanged, so the result is in the units of fd.yaw only if ToRadians converts into
            // those units.
            heading = (float)(fd.yaw + (ToRadians(fd.beta) * cosRoll - ToRadians(fd.alpha) * sinRoll) / cosGamma);
        }
        else
        {
            heading = fd.yaw;
        }
        return heading;
    }

    /// <summary>
    /// Reads the Bitmap target from the handle word; null if nothing was assigned.
    /// </summary>
    internal static unsafe Bitmap BitmapRootGet(BitmapRoot* root)
    {
        return (Bitmap)((GCHandle)new IntPtr((void*)(*(uint*)root))).Target;
    }

    [DebuggerStepThrough]
    internal static unsafe PointFsRoot* PointFsRootInit(PointFsRoot* root)
    {
        *(int*)root = (int)((IntPtr)GCHandle.Alloc(null)).ToPointer();
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe void PointFsRootFree(PointFsRoot* root)
    {
        GCHandle handle = (GCHandle)new IntPtr((void*)(*(uint*)root));
        handle.Free();
        *(int*)root = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe PointFsRoot* PointFsRootAssign(PointFsRoot* root, PointF[] value)
    {
        GCHandle handle = (GCHandle)new IntPtr((void*)(*(uint*)root));
        handle.Target = value;
        return root;
    }

    /// <summary>
    /// Arrow and Get behave the same; both return the stored array or null.
    /// </summary>
    internal static unsafe PointF[] PointFsRootArrow(PointFsRoot* root)
    {
        return (PointF[])((GCHandle)new IntPtr((void*)(*(uint*)root))).Target;
    }

    internal static unsafe PointF[] PointFsRootGet(PointFsRoot* root)
    {
        return (PointF[])((GCHandle)new IntPtr((void*)(*(uint*)root))).Target;
    }

    /// <summary>
    /// The mutable iterator is reinterpreted as a const iterator, relying on both having the same
    /// layout, and the const arrow result is returned.
    /// </summary>
    internal static unsafe std.StringScalarPairB* IteratorArrow(std.StringScalarMapB.iterator* iterator)
    {
        return StringScalarMapBConstIteratorArrow((std.StringScalarMapB.const_iterator*)iterator);
    }

    /// <summary>
    /// The key word at offset 0 needs no teardown, so only the toolbox at offset 4 is destroyed.
    /// </summary>
    internal static unsafe void ToolboxPairDestroy(std.ToolboxPair* pair)
    {
        DestroyDrawingToolbox((DrawingToolbox*)((uint)pair + 4));
    }

    /// <summary>
    /// The pair starts at node offset 12, and the key is its first word.
    /// </summary>
    internal static unsafe void** NodeKey(std.ToolboxMapNodeBase._Node* _Pnode)
    {
        return (void**)((uint)_Pnode + 12);
    }

    internal static unsafe std.ToolboxMap.iterator* ToolboxMapEnd(std.ToolboxMap* map, std.ToolboxMap.iterator* result)
    {
        // The end iterator points at the head node stored at map offset 24, not at a real element.
        std.ToolboxMapNodeBase._Node* node = *(std.ToolboxMapNodeBase._Node**)((uint)map + 24);
        *(int*)result = 0;
        *(std.ToolboxMapNodeBase._Node**)((uint)result + 4) = node;
        if (map == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)result = *(int*)map;
        return result;
    }

    /// <summary>
    /// Iterator to the first node whose key is not less than _Keyval, as found by
    /// ToolboxMapLowerBoundNode. Its owner word is set the same way as in ToolboxMapEnd.
    /// </summary>
    internal static unsafe std.ToolboxMap.iterator* ToolboxMapLowerBound(std.ToolboxMap* map, std.ToolboxMap.iterator* result, void** _Keyval)
    {
        std.ToolboxMapNodeBase._Node* node = ToolboxMapLowerBoundNode(map, _Keyval);
        *(int*)result = 0;
        *(std.ToolboxMapNodeBase._Node**)((uint)result + 4) = node;
        if (map == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)result = *(int*)map;
        return result;
    }

    /// <summary>
    /// The allocator has no state, so construction and assignment return it untouched.
    /// </summary>
    internal static unsafe std.ToolboxPairAllocator* AllocatorInit(std.ToolboxPairAllocator* allocator)
    {
        return allocator;
    }

    /// <summary>
    /// Keys are compared as unsigned 32-bit values, so the map orders entries by the numeric value
    /// of the stored pointer; for example, key 16 sorts before key 32.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool KeyLess(std.PointerLess* comparer, void** _Left, void** _Right)
    {
        return (uint)(*(int*)_Left) < *(uint*)_Right;
    }

    internal static unsafe std.StringScalarMapB.iterator* IteratorIncrement(std.StringScalarMapB.iterator* iterator)
    {
        MoveStringScalarMapBConstIteratorNext((std.StringScalarMapB.const_iterator*)iterator);
        return iterator;
    }

    internal static unsafe std.ToolboxPair* ToolboxMapIteratorArrow(std.ToolboxMap.iterator* iterator)
    {
        return ToolboxMapConstIteratorArrow((std.ToolboxMap.const_iterator*)iterator);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ConstIteratorEquals(std.ToolboxMap.const_iterator* iterator, std.ToolboxMap.const_iterator* _Right)
    {
        int hasContainer;
        int sameContainer = 0;
        // An iterator with a zero owner word belongs to no container and cannot be compared.
        if (*(int*)iterator != 0)
        {
            hasContainer = 1;
        }
        else
        {
            hasContainer = 0;
        }
        if ((byte)hasContainer != 0)
        {
            if (*(int*)iterator == *(int*)_Right)
            {
                sameContainer = 1;
            }
            else
            {
                sameContainer = 0;
            }
        }
        // Both iterators must share the same non-zero owner; otherwise the invalid-parameter
        // handler is called before the node comparison.
        if ((byte)hasContainer == 0 || (byte)sameContainer == 0)
        {
            _invalid_parameter_noinfo();
        }
        // Equality is decided only by the node pointers at offset 4.
        return *(int*)((uint)iterator + 4) == *(int*)((uint)_Right + 4);
    }

    internal static unsafe std.ToolboxMapNodeBase._Node* ConstIteratorNode(std.ToolboxMap.const_iterator* iterator)
    {
        return *(std.ToolboxMapNodeBase._Node**)((uint)iterator + 4);
    }

    /// <summary>
    /// A pair holds the key word at offset 0 and a DrawingToolbox at offset 4, which is built by
    /// CopyDrawingToolbox from _Val2.
    /// </summary>
    internal static unsafe std.ToolboxPair* ToolboxPairInit(std.ToolboxPair* pair, void** _Val1, DrawingToolbox* _Val2)
    {
        *(int*)pair = *(int*)_Val1;
        CopyDrawingToolbox((DrawingToolbox*)((uint)pair + 4), _Val2);
        return pair;
    }

    /// <summary>
    /// Byte 41 is the nil flag: non-zero marks the head node, and ToolboxMapEraseSubtree stops
    /// descending when it meets it.
    /// </summary>
    internal static unsafe sbyte* NodeIsNil(std.ToolboxMapNodeBase._Node* _Pnode)
    {
        return (sbyte*)((uint)_Pnode + 41);
    }

    /// <summary>
    /// Link layout: left at offset 0, parent at offset 4, right at offset 8.
    /// </summary>
    internal static unsafe std.ToolboxMapNodeBase._Node** NodeLeft(std.ToolboxMapNodeBase._Node* _Pnode)
    {
        return (std.ToolboxMapNodeBase._Node**)_Pnode;
    }

    internal static unsafe std.ToolboxMapNodeBase._Node** NodeParent(std.ToolboxMapNodeBase._Node* _Pnode)
    {
        return (std.ToolboxMapNodeBase._Node**)((uint)_Pnode + 4);
    }

    internal static unsafe std.ToolboxMapNodeBase._Node** NodeRight(std.ToolboxMapNodeBase._Node* _Pnode)
    {
        return (std.ToolboxMapNodeBase._Node**)((uint)_Pnode + 8);
    }

    internal static unsafe std.ToolboxPair* NodeValue(std.ToolboxMapNodeBase._Node* _Pnode)
    {
        // The key and toolbox pair lives inline in the node from offset 12.
        return (std.ToolboxPair*)((uint)_Pnode + 12);
    }

    internal static unsafe uint ToolboxMapSize(std.ToolboxMap* map)
    {
        // The element count is kept at map offset 28 beside the head pointer at 24.
        return *(uint*)((uint)map + 28);
    }

    internal static unsafe std.ToolboxMapNodeBase._Node** ToolboxMapRightmost(std.ToolboxMap* map)
    {
        // The head node's right link, at head plus 8, is returned as the slot for the rightmost
        // node.
        return (std.ToolboxMapNodeBase._Node**)(*(uint*)((uint)map + 24) + 8);
    }

    /// <summary>
    /// The key is the pair's first word, so the pair pointer doubles as the key pointer.
    /// </summary>
    internal static unsafe void** PairKey(std.ToolboxPair* _Val)
    {
        return (void**)_Val;
    }

    [SpecialName]
    internal static unsafe std.ToolboxPairAllocator* AllocatorAssign(std.ToolboxPairAllocator* allocator, std.ToolboxPairAllocator* other)
    {
        return allocator;
    }

    /// <summary>
    /// count is ignored; the one block at _Ptr is released with delete.
    /// </summary>
    internal static unsafe void NodeAllocatorDeallocate(std.ToolboxNodeAllocator* allocator, std.ToolboxMapNodeBase._Node* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Node-pointer slots hold plain words, so there is nothing to destroy.
    /// </summary>
    internal static unsafe void NodePtrAllocatorDestroy(std.ToolboxNodePtrAllocator* allocator, std.ToolboxMapNodeBase._Node** _Ptr)
    {
    }

    /// <summary>
    /// Same two-word layout as in ToolboxMapEnd, with the node supplied by the caller.
    /// </summary>
    internal static unsafe std.ToolboxMap.iterator* IteratorInit(std.ToolboxMap.iterator* iterator, std.ToolboxMapNodeBase._Node* _Pnode, std.ToolboxMap* _Plist)
    {
        *(int*)iterator = 0;
        *(std.ToolboxMapNodeBase._Node**)((uint)iterator + 4) = _Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = *(int*)_Plist;
        return iterator;
    }

    /// <summary>
    /// Both words are zeroed, so comparing this iterator calls the invalid-parameter handler until
    /// it is re-initialised with an owner.
    /// </summary>
    internal static unsafe std.ToolboxMap.const_iterator* ConstIteratorInit(std.ToolboxMap.const_iterator* iterator)
    {
        *(int*)iterator = 0;
        *(int*)((uint)iterator + 4) = 0;
        return iterator;
    }

    internal static unsafe std.ToolboxMap.const_iterator* ConstIteratorDecrement(std.ToolboxMap.const_iterator* iterator)
    {
        // Moves to the previous node in key order; the move itself is performed by
        // MoveToolboxMapConstIteratorPrev.
        MoveToolboxMapConstIteratorPrev(iterator);
        return iterator;
    }

    internal static unsafe std.ToolboxMap.const_iterator* ConstIteratorIncrement(std.ToolboxMap.const_iterator* iterator)
    {
        MoveToolboxMapConstIteratorNext(iterator);
        return iterator;
    }

    /// <summary>
    /// Each holder starts as a single zero word.
    /// </summary>
    internal static unsafe std.ToolboxMapIteratorBaseA* InitTreeHolder(std.ToolboxMapIteratorBaseA* iterator)
    {
        *(int*)iterator = 0;
        return iterator;
    }

    internal static unsafe std.ToolboxMapIteratorBaseB* InitNodeHolder(std.ToolboxMapIteratorBaseB* iterator)
    {
        *(int*)iterator = 0;
        return iterator;
    }

    /// <summary>
    /// Byte 40 holds the node color flag, next to the nil flag at byte 41.
    /// </summary>
    internal static unsafe sbyte* NodeColor(std.ToolboxMapNodeBase._Node* _Pnode)
    {
        return (sbyte*)((uint)_Pnode + 40);
    }

    internal static unsafe uint ToolboxMapMaxSize(std.ToolboxMap* map)
    {
        uint limit = 153391689;
        uint maxSize;
        // Both operands are constants, so the method always returns limit.
        if (0 < limit)
        {
            maxSize = limit;
        }
        else
        {
            maxSize = 1;
        }
        return maxSize;
    }

    internal static unsafe std.ToolboxMapNodeBase._Node** ToolboxMapHead(std.ToolboxMap* map)
    {
        // The head pointer is returned as a pointer to its first word, which is the head's left
        // link at offset 0.
        return *(std.ToolboxMapNodeBase._Node***)((uint)map + 24);
    }

    internal static unsafe std.ToolboxMapNodeBase._Node** ToolboxMapRoot(std.ToolboxMap* map)
    {
        // The head's parent link, at head plus 4, is the slot that holds the tree root.
        return (std.ToolboxMapNodeBase._Node**)(*(uint*)((uint)map + 24) + 4);
    }

    internal static unsafe std.ToolboxMap.iterator* ToolboxMapIteratorIncrement(std.ToolboxMap.iterator* iterator)
    {
        MoveToolboxMapConstIteratorNext((std.ToolboxMap.const_iterator*)iterator);
        return iterator;
    }

    /// <summary>
    /// Overload that builds a const iterator over a given node with the map's owner word, unlike
    /// the zeroing overload above.
    /// </summary>
    internal static unsafe std.ToolboxMap.const_iterator* ConstIteratorInit(std.ToolboxMap.const_iterator* iterator, std.ToolboxMapNodeBase._Node* _Pnode, std.ToolboxMap* _Plist)
    {
        *(int*)iterator = 0;
        *(std.ToolboxMapNodeBase._Node**)((uint)iterator + 4) = _Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = *(int*)_Plist;
        return iterator;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ConstIteratorNotEquals(std.ToolboxMap.const_iterator* iterator, std.ToolboxMap.const_iterator* _Right)
    {
        bool result;
        // Inherits ConstIteratorEquals' owner checks, so both iterators must belong to the same
        // map.
        if (ConstIteratorEquals(iterator, _Right) == false)
        {
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Frees a subtree: it recurses into each right child and walks the left links in a loop, so
    /// recursion depth grows only with right links. It stops at any node whose nil flag is set, so
    /// the head node is never freed.
    /// </summary>
    internal static unsafe void ToolboxMapEraseSubtree(std.ToolboxMap* map, std.ToolboxMapNodeBase._Node* _Rootnode)
    {
        std.ToolboxMapNodeBase._Node* node = _Rootnode;
        while (*(sbyte*)((uint)node + 41) == 0)
        {
            ToolboxMapEraseSubtree(map, *(std.ToolboxMapNodeBase._Node**)((uint)node + 8));
            // The left link is read before the node is deleted, because the node's memory cannot
            // be read after delete.
            node = *(std.ToolboxMapNodeBase._Node**)node;
            // _Rootnode still refers to the node being removed while node has already moved to its
            // left child; its toolbox is torn down before the memory is released.
            std.ToolboxPair* pair = (std.ToolboxPair*)((uint)_Rootnode + 12);
            DestroyDrawingToolbox((DrawingToolbox*)((uint)pair + 4));
            delete(_Rootnode);
            _Rootnode = node;
        }
    }

    internal static unsafe uint AllocatorMaxSize(std.ToolboxPairAllocator* allocator)
    {
        uint limit = 153391689;
        uint maxSize;
        if (0 < limit)
        {
            maxSize = limit;
        }
        else
        {
            maxSize = 1;
        }
        return maxSize;
    }

    /// <summary>
    /// Delegates to AllocateRawToolboxMapNodes with _Count and a zero second argument; the memory
    /// is not initialised here.
    /// </summary>
    internal static unsafe std.ToolboxMapNodeBase._Node* NodeAllocatorAllocate(std.ToolboxNodeAllocator* allocator, uint _Count)
    {
        return AllocateRawToolboxMapNodes(_Count, 0);
    }

    /// <summary>
    /// Runs only the toolbox teardown; the memory must still be released through
    /// NodeAllocatorDeallocate.
    /// </summary>
    internal static unsafe void NodeAllocatorDestroy(std.ToolboxNodeAllocator* allocator, std.ToolboxMapNodeBase._Node* _Ptr)
    {
        std.ToolboxPair* pair = (std.ToolboxPair*)((uint)_Ptr + 12);
        DestroyDrawingToolbox((DrawingToolbox*)((uint)pair + 4));
    }

    /// <summary>
    /// A null slot is skipped; otherwise one word is copied from _Val into it.
    /// </summary>
    internal static unsafe void NodePtrAllocatorConstruct(std.ToolboxNodePtrAllocator* allocator, std.ToolboxMapNodeBase._Node** _Ptr, std.ToolboxMapNodeBase._Node** _Val)
    {
        std.ToolboxMapNodeBase._Node** slot = (std.ToolboxMapNodeBase._Node**)(void*)_Ptr;
        if (slot != null)
        {
            *(int*)slot = *(int*)_Val;
        }
    }

    /// <summary>
    /// Copies the key word, then copy-builds the toolbox at offset 4 from other's toolbox.
    /// </summary>
    [SpecialName]
    internal static unsafe std.ToolboxPair* ToolboxPairCopy(std.ToolboxPair* pair, std.ToolboxPair* other)
    {
        *(int*)pair = *(int*)other;
        CopyDrawingToolbox((DrawingToolbox*)((uint)pair + 4), (DrawingToolbox*)((uint)other + 4));
        return pair;
    }

    internal static unsafe void DestroyNodePtr(std.ToolboxMapNodeBase._Node** _Ptr)
    {
    }

    internal static unsafe std.ToolboxNodePtrAllocator* NodePtrAllocatorInit(std.ToolboxNodePtrAllocator* allocator, std.ToolboxPairAllocator* other)
    {
        return allocator;
    }

    internal static unsafe std.ToolboxNodeAllocator* NodeAllocatorInit(std.ToolboxNodeAllocator* allocator, std.ToolboxPairAllocator* other)
    {
        return allocator;
    }

    /// <summary>
    /// Same teardown as NodeAllocatorDestroy, without releasing the memory.
    /// </summary>
    internal static unsafe void DestroyNode(std.ToolboxMapNodeBase._Node* _Ptr)
    {
        std.ToolboxPair* pair = (std.ToolboxPair*)((uint)_Ptr + 12);
        DestroyDrawingToolbox((DrawingToolbox*)((uint)pair + 4));
    }

    internal static unsafe void ConstructNodePtr(std.ToolboxMapNodeBase._Node** _Ptr, std.ToolboxMapNodeBase._Node** _Val)
    {
        std.ToolboxMapNodeBase._Node** slot = (std.ToolboxMapNodeBase._Node**)(void*)_Ptr;
        if (slot != null)
        {
            *(int*)slot = *(int*)_Val;
        }
    }

    internal static unsafe std.AuxContAllocator* ValueAllocatorInit(std.AuxContAllocator* allocator, std.ToolboxPairAllocator* other)
    {
        return allocator;
    }

    /// <summary>
    /// Always runs the pair's value teardown. Bit 0 of flags decides whether the node memory is
    /// also freed. The pointer is returned in either case.
    /// </summary>
    internal static unsafe void* NodeScalarDelete(std.ToolboxMapNodeBase._Node* node, uint flags)
    {
        std.ToolboxPair* pair = (std.ToolboxPair*)((uint)node + 12);
        DestroyDrawingToolbox((DrawingToolbox*)((uint)pair + 4));
        // With flags 1 or 3 the node is freed; with flags 0 or 2 only its value is torn down.
        if ((flags & 1) != 0)
        {
            delete(node);
        }
        return node;
    }

    internal static unsafe void NodeDestruct(std.ToolboxMapNodeBase._Node* node)
    {
        std.ToolboxPair* pair = (std.ToolboxPair*)((uint)node + 12);
        DestroyDrawingToolbox((DrawingToolbox*)((uint)pair + 4));
    }

    /// <summary>
    /// Sets the current page at instance offset 28 only when the object pointer at offset 24 is set
    /// and page is below its entry count. That count is (end minus begin) shifted right by 2, taken
    /// from offsets 100 and 96. For example, begin 1000 and end 1012 give 3 entries, so page 3
    /// leaves the current page unchanged without any error.
    /// </summary>
    internal static unsafe void SetPage(FIPInstance* instance, int page)
    {
        if (*(uint*)((uint)instance + 24) != 0 && page < *(int*)(*(int*)((uint)instance + 24) + 100) - *(int*)(*(int*)((uint)instance + 24) + 96) >> 2)
        {
            *(int*)((uint)instance + 28) = page;
        }
    }

    /// <summary>
    /// Every config is accepted; nothing is inspected.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ConfigIsValid(FIPConfig* config)
    {
        return true;
    }

    internal static unsafe std.PageVectorIterator* PagesBegin(std.PageVector* vector, std.PageVectorIterator* result)
    {
        // The storage begin pointer is at vector offset 12 and the end pointer at offset 16.
        FIPPage** _First = *(FIPPage***)((uint)vector + 12);
        *(int*)result = 0;
        // The iterator position must lie between begin and end; otherwise the invalid-parameter
        // handler is called.
        if (vector == null || *(uint*)((uint)vector + 12) > (uint)_First || !((uint)_First <= *(uint*)((uint)vector + 16)))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)result = *(int*)vector;
        *(FIPPage***)((uint)result + 4) = _First;
        return result;
    }

    internal static unsafe std.PageVectorIterator* PagesEnd(std.PageVector* vector, std.PageVectorIterator* result)
    {
        // Same checks as PagesBegin, using the end pointer as the position.
        FIPPage** _Last = *(FIPPage***)((uint)vector + 16);
        *(int*)result = 0;
        if (vector == null || *(uint*)((uint)vector + 12) > (uint)_Last || !((uint)_Last <= *(uint*)((uint)vector + 16)))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)result = *(int*)vector;
        *(FIPPage***)((uint)result + 4) = _Last;
        return result;
    }

    internal static unsafe uint PagesSize(std.PageVector* vector)
    {
        // Byte distance divided by 4, the size of one page pointer; 12 bytes give 3 pages.
        return (uint)(*(int*)((uint)vector + 16) - *(int*)((uint)vector + 12) >> 2);
    }

    internal static unsafe FIPPage** PagesAt(std.PageVector* vector, uint _Pos)
    {
        // _Pos is unsigned, so only the upper bound needs checking; the position must be below the
        // size.
        if (_Pos >= (uint)(*(int*)((uint)vector + 16) - *(int*)((uint)vector + 12) >> 2))
        {
            _invalid_parameter_noinfo();
        }
        // Returns the address of the slot, not the page pointer, so a caller can read or overwrite
        // the entry.
        return (FIPPage**)(*(uint*)((uint)vector + 12) + _Pos * 4);
    }

    /// <summary>
    /// Same layout and checks as PagesBegin, for a vector of layer pointers.
    /// </summary>
    internal static unsafe std.LayerVectorIterator* LayersBegin(std.LayerVector* vector, std.LayerVectorIterator* result)
    {
        FIPLayer** _First = (FIPLayer**)*(int*)((uint)vector + 12);
        *(int*)result = 0;
        if (vector == null || *(uint*)((uint)vector + 12) > (uint)_First || !((uint)_First <= *(uint*)((uint)vector + 16)))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)result = *(int*)vector;
        *(int*)((uint)result + 4) = (int)_First;
        return result;
    }

    internal static unsafe std.LayerVectorIterator* LayersEnd(std.LayerVector* vector, std.LayerVectorIterator* result)
    {
        FIPLayer** _Last = (FIPLayer**)*(int*)((uint)vector + 16);
        *(int*)result = 0;
        if (vector == null || *(uint*)((uint)vector + 12) > (uint)_Last || !((uint)_Last <= *(uint*)((uint)vector + 16)))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)result = *(int*)vector;
        *(int*)((uint)result + 4) = (int)_Last;
        return result;
    }

    /// <summary>
    /// Stores a normal handle to _ptr in the root's first word; the handle stays allocated until it
    /// is explicitly freed.
    /// </summary>
    internal static unsafe msclr.FontAutoRoot* FontRootInit(msclr.FontAutoRoot* root, Font _ptr)
    {
        *(int*)root = (int)((IntPtr)GCHandle.Alloc(_ptr)).ToPointer();
        return root;
    }
}
