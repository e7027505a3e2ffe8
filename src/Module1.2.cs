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
    [DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern double fabs(double p0);

    [DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern double atan2(double p0, double p1);

    internal static unsafe Dictionary<int, Font> FontsAutoRootArrow(msclr.my* a)
    {
        Dictionary<int, Font> result1;
        IntPtr intPtr1 = new IntPtr((void*)(*(uint*)a));
        GCHandle val2 = (GCHandle)intPtr1;
        object target3 = val2.Target;
        result1 = (Dictionary<int, Font>)target3;
        return result1;
    }

    internal static unsafe Dictionary<int, Font> FontsAutoRootGet(msclr.my* a)
    {
        Dictionary<int, Font> result1;
        IntPtr intPtr1 = new IntPtr((void*)(*(uint*)a));
        GCHandle val2 = (GCHandle)intPtr1;
        object target3 = val2.Target;
        result1 = (Dictionary<int, Font>)target3;
        return result1;
    }

    /// <summary>
    /// Allocates an empty GCHandle and keeps its 32-bit value in the slot, which assumes a 32-bit
    /// process. Every Init must be paired with a Free, or the handle leaks.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe mz* GraphicsRootInit(mz* a)
    {
        *(int*)a = (int)((IntPtr)GCHandle.Alloc((object)null)).ToPointer();
        return a;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot. Calling any Get or Assign on this slot afterwards
    /// would read a freed handle.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void GraphicsRootFree(mz* a)
    {
        IntPtr intPtr1 = new IntPtr((void*)(*(uint*)a));
        GCHandle val1 = (GCHandle)intPtr1;
        val1.Free();
        *(int*)a = 0;
    }

    /// <summary>
    /// Plain assign with no disposal; the previous Graphics is only dropped from the handle.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe mz* GraphicsRootAssign(mz* a, System.Drawing.Graphics t)
    {
        mz* result1;
        IntPtr intPtr1 = new IntPtr((void*)(*(uint*)a));
        GCHandle val2 = (GCHandle)intPtr1;
        val2.Target = (object)t;
        result1 = a;
        return result1;
    }

    internal static unsafe System.Drawing.Graphics GraphicsRootGet(mz* a)
    {
        System.Drawing.Graphics result1;
        IntPtr intPtr1 = new IntPtr((void*)(*(uint*)a));
        GCHandle val2 = (GCHandle)intPtr1;
        object target3 = val2.Target;
        result1 = (System.Drawing.Graphics)target3;
        return result1;
    }

    /// <summary>
    /// Same pattern as GraphicsRootInit, for a Point array.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe na* PointsRootInit(na* a)
    {
        *(int*)a = (int)((IntPtr)GCHandle.Alloc((object)null)).ToPointer();
        return a;
    }

    [DebuggerStepThrough]
    internal static unsafe void PointsRootFree(na* a)
    {
        IntPtr intPtr1 = new IntPtr((void*)(*(uint*)a));
        GCHandle val1 = (GCHandle)intPtr1;
        val1.Free();
        *(int*)a = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe na* PointsRootAssign(na* a, Point[] t)
    {
        na* result1;
        IntPtr intPtr1 = new IntPtr((void*)(*(uint*)a));
        GCHandle val2 = (GCHandle)intPtr1;
        val2.Target = (object)t;
        result1 = a;
        return result1;
    }

    internal static unsafe System.Drawing.Point[] PointsRootGet(na* a)
    {
        System.Drawing.Point[] result1;
        IntPtr intPtr1 = new IntPtr((void*)(*(uint*)a));
        GCHandle val2 = (GCHandle)intPtr1;
        object target3 = val2.Target;
        result1 = (Point[])target3;
        return result1;
    }

    /// <summary>
    /// Assigning goes through Reset, so the previous dictionary is disposed when it is replaced.
    /// </summary>
    internal static unsafe msclr.mw* BrushesAutoRootAssign(msclr.mw* a, Dictionary<Color, Brush> _right)
    {
        BrushesAutoRootReset(a, _right);
        msclr.mw* result1 = a;
        return result1;
    }

    /// <summary>
    /// True when the handle currently holds an object. The slot must already hold an allocated
    /// handle, since a zeroed slot cannot be cast to a GCHandle.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool BrushesAutoRootValid(msclr.mw* a)
    {
        bool result1;
        IntPtr intPtr1 = new IntPtr((void*)(*(uint*)a));
        GCHandle val2 = (GCHandle)intPtr1;
        int num;
        if (val2.Target != null)
        {
            num = 1;
        }
        else
        {
            num = 0;
        }
        result1 = num != 0;
        return result1;
    }

    /// <summary>
    /// Unlike the empty Init helpers, this one roots the given dictionary right away.
    /// </summary>
    internal static unsafe nb* BrushesRootInit(nb* a, Dictionary<Color, Brush> t)
    {
        *(int*)a = (int)((IntPtr)GCHandle.Alloc((object)t)).ToPointer();
        return a;
    }

    [DebuggerStepThrough]
    internal static unsafe void BrushesRootFree(nb* a)
    {
        IntPtr intPtr1 = new IntPtr((void*)(*(uint*)a));
        GCHandle val1 = (GCHandle)intPtr1;
        val1.Free();
        *(int*)a = 0;
    }

    internal static unsafe Dictionary<Color, Brush> BrushesRootGet(nb* a)
    {
        Dictionary<Color, Brush> result1;
        IntPtr intPtr1 = new IntPtr((void*)(*(uint*)a));
        GCHandle val2 = (GCHandle)intPtr1;
        object target3 = val2.Target;
        result1 = (Dictionary<Color, Brush>)target3;
        return result1;
    }

    /// <summary>
    /// Assigning goes through Reset, so the previous dictionary is disposed when it is replaced.
    /// </summary>
    internal static unsafe msclr.mx* PensAutoRootAssign(msclr.mx* a, Dictionary<Color, Pen> _right)
    {
        PensAutoRootReset(a, _right);
        msclr.mx* result1 = a;
        return result1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PensAutoRootValid(msclr.mx* a)
    {
        bool result1;
        IntPtr intPtr1 = new IntPtr((void*)(*(uint*)a));
        GCHandle val2 = (GCHandle)intPtr1;
        int num;
        if (val2.Target != null)
        {
            num = 1;
        }
        else
        {
            num = 0;
        }
        result1 = num != 0;
        return result1;
    }

    /// <summary>
    /// Roots the given pen dictionary right away.
    /// </summary>
    internal static unsafe nc* PensRootInit(nc* a, Dictionary<Color, Pen> t)
    {
        *(int*)a = (int)((IntPtr)GCHandle.Alloc((object)t)).ToPointer();
        return a;
    }

    [DebuggerStepThrough]
    internal static unsafe void PensRootFree(nc* a)
    {
        IntPtr intPtr1 = new IntPtr((void*)(*(uint*)a));
        GCHandle val1 = (GCHandle)intPtr1;
        val1.Free();
        *(int*)a = 0;
    }

    internal static unsafe Dictionary<Color, Pen> PensRootGet(nc* a)
    {
        Dictionary<Color, Pen> result1;
        IntPtr intPtr1 = new IntPtr((void*)(*(uint*)a));
        GCHandle val2 = (GCHandle)intPtr1;
        object target3 = val2.Target;
        result1 = (Dictionary<Color, Pen>)target3;
        return result1;
    }

    /// <summary>
    /// Assigning goes through Reset, so the previous dictionary is disposed when it is replaced.
    /// </summary>
    internal static unsafe msclr.my* FontsAutoRootAssign(msclr.my* a, Dictionary<int, Font> _right)
    {
        FontsAutoRootReset(a, _right);
        msclr.my* result1 = a;
        return result1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool FontsAutoRootValid(msclr.my* a)
    {
        bool result1;
        IntPtr intPtr1 = new IntPtr((void*)(*(uint*)a));
        GCHandle val2 = (GCHandle)intPtr1;
        int num;
        if (val2.Target != null)
        {
            num = 1;
        }
        else
        {
            num = 0;
        }
        result1 = num != 0;
        return result1;
    }

    /// <summary>
    /// Roots the given font dictionary right away.
    /// </summary>
    internal static unsafe nd* FontsRootInit(nd* a, Dictionary<int, Font> t)
    {
        *(int*)a = (int)((IntPtr)GCHandle.Alloc((object)t)).ToPointer();
        return a;
    }

    [DebuggerStepThrough]
    internal static unsafe void FontsRootFree(nd* a)
    {
        IntPtr intPtr1 = new IntPtr((void*)(*(uint*)a));
        GCHandle val1 = (GCHandle)intPtr1;
        val1.Free();
        *(int*)a = 0;
    }

    internal static unsafe Dictionary<int, Font> FontsRootGet(nd* a)
    {
        Dictionary<int, Font> result1;
        IntPtr intPtr1 = new IntPtr((void*)(*(uint*)a));
        GCHandle val2 = (GCHandle)intPtr1;
        object target3 = val2.Target;
        result1 = (Dictionary<int, Font>)target3;
        return result1;
    }

    /// <summary>
    /// Replaces the object held in the handle, disposing the old target first when it implements
    /// IDisposable. Assigning the object already held does nothing, so it is not disposed while
    /// still in use. The handle slot itself is kept; only its Target changes.
    /// </summary>
    internal static unsafe void BrushesAutoRootReset(msclr.mw* a, Dictionary<Color, Brush> _new_ptr)
    {
        IDisposable disposable;
        IntPtr intPtr0 = new IntPtr((void*)(*(uint*)a));
        GCHandle val1 = (GCHandle)intPtr0;
        // Reference comparison: an equal but distinct dictionary still counts as a new object and
        // triggers disposal of the old one.
        if (val1.Target != (object)_new_ptr)
        {
            if (BrushesAutoRootValid(a))
            {
                IntPtr intPtr1 = new IntPtr((void*)(*(uint*)a));
                GCHandle val2 = (GCHandle)intPtr1;
                disposable = (IDisposable)(val2.Target as IDisposable);
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            IntPtr intPtr2 = new IntPtr((void*)(*(uint*)a));
            GCHandle val3 = (GCHandle)intPtr2;
            val3.Target = (object)_new_ptr;
        }
    }

    /// <summary>
    /// Same rule as BrushesAutoRootReset: dispose the old target only when it changes, then store
    /// the new one.
    /// </summary>
    internal static unsafe void PensAutoRootReset(msclr.mx* a, Dictionary<Color, Pen> _new_ptr)
    {
        IDisposable disposable;
        IntPtr intPtr0 = new IntPtr((void*)(*(uint*)a));
        GCHandle val1 = (GCHandle)intPtr0;
        if (val1.Target != (object)_new_ptr)
        {
            if (PensAutoRootValid(a))
            {
                IntPtr intPtr1 = new IntPtr((void*)(*(uint*)a));
                GCHandle val2 = (GCHandle)intPtr1;
                disposable = (IDisposable)(val2.Target as IDisposable);
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            IntPtr intPtr2 = new IntPtr((void*)(*(uint*)a));
            GCHandle val3 = (GCHandle)intPtr2;
            val3.Target = (object)_new_ptr;
        }
    }

    /// <summary>
    /// Same rule as BrushesAutoRootReset: dispose the old target only when it changes, then store
    /// the new one.
    /// </summary>
    internal static unsafe void FontsAutoRootReset(msclr.my* a, Dictionary<int, Font> _new_ptr)
    {
        IDisposable disposable;
        IntPtr intPtr0 = new IntPtr((void*)(*(uint*)a));
        GCHandle val1 = (GCHandle)intPtr0;
        if (val1.Target != (object)_new_ptr)
        {
            if (FontsAutoRootValid(a))
            {
                IntPtr intPtr1 = new IntPtr((void*)(*(uint*)a));
                GCHandle val2 = (GCHandle)intPtr1;
                disposable = (IDisposable)(val2.Target as IDisposable);
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            IntPtr intPtr2 = new IntPtr((void*)(*(uint*)a));
            GCHandle val3 = (GCHandle)intPtr2;
            val3.Target = (object)_new_ptr;
        }
    }

    /// <summary>
    /// Plain assign with no disposal; the previous target is only dropped from the handle.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe nb* BrushesRootAssign(nb* a, Dictionary<Color, Brush> t)
    {
        nb* result1;
        IntPtr intPtr1 = new IntPtr((void*)(*(uint*)a));
        GCHandle val2 = (GCHandle)intPtr1;
        val2.Target = (object)t;
        result1 = a;
        return result1;
    }

    [DebuggerStepThrough]
    internal static unsafe nc* PensRootAssign(nc* a, Dictionary<Color, Pen> t)
    {
        nc* result1;
        IntPtr intPtr1 = new IntPtr((void*)(*(uint*)a));
        GCHandle val2 = (GCHandle)intPtr1;
        val2.Target = (object)t;
        result1 = a;
        return result1;
    }

    [DebuggerStepThrough]
    internal static unsafe nd* FontsRootAssign(nd* a, Dictionary<int, Font> t)
    {
        nd* result1;
        IntPtr intPtr1 = new IntPtr((void*)(*(uint*)a));
        GCHandle val2 = (GCHandle)intPtr1;
        val2.Target = (object)t;
        result1 = a;
        return result1;
    }

    /// <summary>
    /// float overloads that compute through System.Math in double and narrow the result back.
    /// </summary>
    internal static float fabsf(float _X)
    {
        float result1 = (float)System.Math.Abs(_X);
        return result1;
    }

    internal static float atan2f(float _Y, float _X)
    {
        float result1 = (float)System.Math.Atan2(_Y, _X);
        return result1;
    }

    internal static float atan2(float _Y, float _X)
    {
        float result1 = (float)System.Math.Atan2(_Y, _X);
        return result1;
    }

    internal static float fabs(float _X)
    {
        float result1 = (float)System.Math.Abs(_X);
        return result1;
    }

    /// <summary>
    /// Maps points from unit space into the rectangle (x, y, w, h): scale first, then offset.
    /// Example: (0.5, 0.25) with x=10, y=20, w=100, h=40 becomes (60, 30). The array is changed in
    /// place, and parameter a is never read.
    /// </summary>
    internal static unsafe void ScalePoints(FalconOutput* a, PointF[] points, float x, float y, float w, float h)
    {
        for (int num = 0; num < points.Length; num++)
        {
            points[num].X = (float)(points[num].X * (double)w);
            points[num].Y = (float)(points[num].Y * (double)h);
            points[num].X = (float)(points[num].X + (double)x);
            points[num].Y = (float)(points[num].Y + (double)y);
        }
    }

    /// <summary>
    /// The exact inverse of ScalePoints: offset is removed before dividing, so the order must stay
    /// mirrored. Example: (60, 30) with the same rectangle returns to (0.5, 0.25). A zero w or h
    /// gives infinity or NaN, not an exception.
    /// </summary>
    internal static unsafe void UnscalePoints(FalconOutput* a, PointF[] points, float x, float y, float w, float h)
    {
        for (int num = 0; num < points.Length; num++)
        {
            points[num].X = (float)(points[num].X - (double)x);
            points[num].Y = (float)(points[num].Y - (double)y);
            points[num].X = (float)(points[num].X / (double)w);
            points[num].Y = (float)(points[num].Y / (double)h);
        }
    }

    /// <summary>
    /// Flight-path heading: yaw corrected by sideslip and angle of attack, rotated into the horizon
    /// by roll and divided by cos(gamma). Example: yaw 1.0, beta 0, alpha 0.1, roll 0 and gamma 0
    /// leave the heading at 1.0, because the alpha term is scaled by sin(roll), which is 0.
    /// </summary>
    internal static unsafe float GetFlightPathHeading(FalconOutput* a, FlightData fd)
    {
        float result1;
        // The correction divides by cos(gamma), so an exactly zero cosine falls back to plain yaw
        // instead of dividing by zero. Values close to zero still pass this check and can give
        // very large results.
        if ((float)System.Math.Cos(fd.gamma) != 0)
        {
            float cosRoll = (float)System.Math.Cos(fd.roll);
            float sinRoll = (float)System.Math.Sin(fd.roll);
            float cosGamma = (float)System.Math.Cos(fd.gamma);
            // beta and alpha go through dgy before they are combined, while yaw is added
            // unchanged, so the result is in the units of fd.yaw only if dgy converts into those
            // units.
            result1 = (float)(fd.yaw + (dgy(fd.beta) * cosRoll - dgy(fd.alpha) * sinRoll) / cosGamma);
        }
        else
        {
            result1 = fd.yaw;
        }
        return result1;
    }

    internal static unsafe Bitmap BitmapRootGet(mv* a)
    {
        Bitmap result1;
        IntPtr intPtr1 = new IntPtr((void*)(*(uint*)a));
        GCHandle val2 = (GCHandle)intPtr1;
        object target3 = val2.Target;
        result1 = (Bitmap)target3;
        return result1;
    }

    /// <summary>
    /// Same pattern as GraphicsRootInit, for a PointF array.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe ox* PointFsRootInit(ox* a)
    {
        *(int*)a = (int)((IntPtr)GCHandle.Alloc((object)null)).ToPointer();
        return a;
    }

    [DebuggerStepThrough]
    internal static unsafe void PointFsRootFree(ox* a)
    {
        IntPtr intPtr1 = new IntPtr((void*)(*(uint*)a));
        GCHandle val1 = (GCHandle)intPtr1;
        val1.Free();
        *(int*)a = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe ox* PointFsRootAssign(ox* a, PointF[] t)
    {
        ox* result1;
        IntPtr intPtr1 = new IntPtr((void*)(*(uint*)a));
        GCHandle val2 = (GCHandle)intPtr1;
        val2.Target = (object)t;
        result1 = a;
        return result1;
    }

    internal static unsafe PointF[] PointFsRootArrow(ox* a)
    {
        PointF[] result1;
        IntPtr intPtr1 = new IntPtr((void*)(*(uint*)a));
        GCHandle val2 = (GCHandle)intPtr1;
        object target3 = val2.Target;
        result1 = (PointF[])target3;
        return result1;
    }

    internal static unsafe PointF[] PointFsRootGet(ox* a)
    {
        PointF[] result1;
        IntPtr intPtr1 = new IntPtr((void*)(*(uint*)a));
        GCHandle val2 = (GCHandle)intPtr1;
        object target3 = val2.Target;
        result1 = (PointF[])target3;
        return result1;
    }

    internal static unsafe std.fu* IteratorArrow(std.dm.iterator* a)
    {
        std.fu* result1 = ccb((std.dm.const_iterator*)a);
        return result1;
    }

    /// <summary>
    /// Tears down only the toolbox half of the pair; the key word needs no cleanup.
    /// </summary>
    internal static unsafe void ToolboxPairDestroy(std.oy* a)
    {
        cqn((DrawingToolbox*)((uint)a + 4));
    }

    /// <summary>
    /// Node layout: left child at 0, parent at 4, right child at 8, value pair at 12, color at 40,
    /// nil flag at 41.
    /// </summary>
    internal static unsafe void** NodeKey(std.pb._Node* _Pnode)
    {
        void** result1 = (void**)((uint)_Pnode + 12);
        return result1;
    }

    /// <summary>
    /// Returns an iterator at the head node (offset 24), which serves as end. The owner word is
    /// copied only after the null check, so a null map is reported rather than silently skipped.
    /// </summary>
    internal static unsafe std.ou.iterator* ToolboxMapEnd(std.ou* a, std.ou.iterator* b)
    {
        std.ou.iterator* result1;
        std.pb._Node* node = *(std.pb._Node**)((uint)a + 24);
        *(int*)b = 0;
        *(std.pb._Node**)((uint)b + 4) = node;
        if (a == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)b = *(int*)a;
        result1 = b;
        return result1;
    }

    /// <summary>
    /// Iterator to the first node whose key is not less than _Keyval, as found by cuu. Its owner
    /// word is set the same way as in ToolboxMapEnd.
    /// </summary>
    internal static unsafe std.ou.iterator* ToolboxMapLowerBound(std.ou* a, std.ou.iterator* b, void** _Keyval)
    {
        std.ou.iterator* result1;
        std.pb._Node* node = cuu(a, _Keyval);
        *(int*)b = 0;
        *(std.pb._Node**)((uint)b + 4) = node;
        if (a == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)b = *(int*)a;
        result1 = b;
        return result1;
    }

    internal static unsafe std.pd* AllocatorInit(std.pd* a)
    {
        return a;
    }

    /// <summary>
    /// Orders keys by their first 32-bit word, compared unsigned, so keys are effectively ordered
    /// as pointer values.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool KeyLess(std.ov* a, void** _Left, void** _Right)
    {
        bool result1 = (uint)(*(int*)_Left) < *(uint*)_Right;
        return result1;
    }

    internal static unsafe std.dm.iterator* IteratorIncrement(std.dm.iterator* a)
    {
        cgw((std.dm.const_iterator*)a);
        std.dm.iterator* result1 = a;
        return result1;
    }

    internal static unsafe std.oy* ToolboxMapIteratorArrow(std.ou.iterator* a)
    {
        std.oy* result1 = cvc((std.ou.const_iterator*)a);
        return result1;
    }

    /// <summary>
    /// Iterators compare equal only when they share the same non-zero owner word. Otherwise
    /// _invalid_parameter_noinfo is raised before the node pointers at offset 4 are compared.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ConstIteratorEquals(std.ou.const_iterator* a, std.ou.const_iterator* _Right)
    {
        int num;
        int num2 = 0;
        if (*(int*)a != 0)
        {
            num = 1;
        }
        else
        {
            num = 0;
        }
        if ((byte)num != 0)
        {
            if (*(int*)a == *(int*)_Right)
            {
                num2 = 1;
            }
            else
            {
                num2 = 0;
            }
        }
        if ((byte)num == 0 || (byte)num2 == 0)
        {
            _invalid_parameter_noinfo();
        }
        bool result1 = *(int*)((uint)a + 4) == *(int*)((uint)_Right + 4);
        return result1;
    }

    internal static unsafe std.pb._Node* ConstIteratorNode(std.ou.const_iterator* a)
    {
        std.pb._Node* result1 = *(std.pb._Node**)((uint)a + 4);
        return result1;
    }

    /// <summary>
    /// A pair holds the key word at offset 0 and a DrawingToolbox at offset 4, which is built by
    /// cqm from _Val2.
    /// </summary>
    internal static unsafe std.oy* ToolboxPairInit(std.oy* a, void** _Val1, DrawingToolbox* _Val2)
    {
        *(int*)a = *(int*)_Val1;
        cqm((DrawingToolbox*)((uint)a + 4), _Val2);
        return a;
    }

    internal static unsafe sbyte* NodeIsNil(std.pb._Node* _Pnode)
    {
        sbyte* result1 = (sbyte*)((uint)_Pnode + 41);
        return result1;
    }

    internal static unsafe std.pb._Node** NodeLeft(std.pb._Node* _Pnode)
    {
        std.pb._Node** result1 = (std.pb._Node**)_Pnode;
        return result1;
    }

    internal static unsafe std.pb._Node** NodeParent(std.pb._Node* _Pnode)
    {
        std.pb._Node** result1 = (std.pb._Node**)((uint)_Pnode + 4);
        return result1;
    }

    internal static unsafe std.pb._Node** NodeRight(std.pb._Node* _Pnode)
    {
        std.pb._Node** result1 = (std.pb._Node**)((uint)_Pnode + 8);
        return result1;
    }

    internal static unsafe std.oy* NodeValue(std.pb._Node* _Pnode)
    {
        std.oy* result1 = (std.oy*)((uint)_Pnode + 12);
        return result1;
    }

    /// <summary>
    /// The element count is kept at offset 28, next to the head pointer at 24.
    /// </summary>
    internal static unsafe uint ToolboxMapSize(std.ou* a)
    {
        uint result1 = *(uint*)((uint)a + 28);
        return result1;
    }

    /// <summary>
    /// The head node's right link points to the rightmost node, which is the largest key.
    /// </summary>
    internal static unsafe std.pb._Node** ToolboxMapRightmost(std.ou* a)
    {
        std.pb._Node** result1 = (std.pb._Node**)(*(uint*)((uint)a + 24) + 8);
        return result1;
    }

    internal static unsafe void** PairKey(std.oy* _Val)
    {
        void** result1 = (void**)_Val;
        return result1;
    }

    [SpecialName]
    internal static unsafe std.pd* AllocatorAssign(std.pd* a, std.pd* b)
    {
        return a;
    }

    internal static unsafe void NodeAllocatorDeallocate(std.pn* a, std.pb._Node* _Ptr, uint __unnamed001)
    {
        delete((void*)_Ptr);
    }

    internal static unsafe void NodePtrAllocatorDestroy(std.po* a, std.pb._Node** _Ptr)
    {
    }

    /// <summary>
    /// Stores the node at offset 4 and the owner at offset 0. A null owner is reported through
    /// _invalid_parameter_noinfo before it is dereferenced.
    /// </summary>
    internal static unsafe std.ou.iterator* IteratorInit(std.ou.iterator* a, std.pb._Node* _Pnode, std.ou* _Plist)
    {
        *(int*)a = 0;
        *(std.pb._Node**)((uint)a + 4) = _Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)a = *(int*)_Plist;
        return a;
    }

    internal static unsafe std.ou.const_iterator* ConstIteratorInit(std.ou.const_iterator* a)
    {
        *(int*)a = 0;
        *(int*)((uint)a + 4) = 0;
        return a;
    }

    internal static unsafe std.ou.const_iterator* ConstIteratorDecrement(std.ou.const_iterator* a)
    {
        cvu(a);
        std.ou.const_iterator* result1 = a;
        return result1;
    }

    internal static unsafe std.ou.const_iterator* ConstIteratorIncrement(std.ou.const_iterator* a)
    {
        cvt(a);
        std.ou.const_iterator* result1 = a;
        return result1;
    }

    internal static unsafe std.pp* InitTreeHolder(std.pp* a)
    {
        *(int*)a = 0;
        return a;
    }

    internal static unsafe std.pq* InitNodeHolder(std.pq* a)
    {
        *(int*)a = 0;
        return a;
    }

    internal static unsafe sbyte* NodeColor(std.pb._Node* _Pnode)
    {
        sbyte* result1 = (sbyte*)((uint)_Pnode + 40);
        return result1;
    }

    internal static unsafe uint ToolboxMapMaxSize(std.ou* a)
    {
        uint num = 153391689;
        uint num2;
        if (0 < num)
        {
            num2 = num;
        }
        else
        {
            num2 = 1;
        }
        uint result1 = num2;
        return result1;
    }

    internal static unsafe std.pb._Node** ToolboxMapHead(std.ou* a)
    {
        std.pb._Node** result1 = *(std.pb._Node***)((uint)a + 24);
        return result1;
    }

    /// <summary>
    /// The head node's parent link points to the root.
    /// </summary>
    internal static unsafe std.pb._Node** ToolboxMapRoot(std.ou* a)
    {
        std.pb._Node** result1 = (std.pb._Node**)(*(uint*)((uint)a + 24) + 4);
        return result1;
    }

    internal static unsafe std.ou.iterator* ToolboxMapIteratorIncrement(std.ou.iterator* a)
    {
        cvt((std.ou.const_iterator*)a);
        std.ou.iterator* result1 = a;
        return result1;
    }

    /// <summary>
    /// Const form of IteratorInit with the same layout and the same null check.
    /// </summary>
    internal static unsafe std.ou.const_iterator* ConstIteratorInit(std.ou.const_iterator* a, std.pb._Node* _Pnode, std.ou* _Plist)
    {
        *(int*)a = 0;
        *(std.pb._Node**)((uint)a + 4) = _Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)a = *(int*)_Plist;
        return a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ConstIteratorNotEquals(std.ou.const_iterator* a, std.ou.const_iterator* _Right)
    {
        bool result1;
        if (ConstIteratorEquals(a, _Right) == false)
        {
            result1 = true;
        }
        else
        {
            result1 = false;
        }
        return result1;
    }

    /// <summary>
    /// Frees a subtree: it recurses into the right child and loops down the left child, so
    /// recursion depth follows right links only. Each node's DrawingToolbox value at offset 16
    /// (pair at 12, value 4 past it) is torn down before the node memory is deleted. The walk stops
    /// at a node whose nil flag (byte 41) is set.
    /// </summary>
    internal static unsafe void ToolboxMapEraseSubtree(std.ou* a, std.pb._Node* _Rootnode)
    {
        std.pb._Node* node = _Rootnode;
        while (*(sbyte*)((uint)node + 41) == 0)
        {
            ToolboxMapEraseSubtree(a, *(std.pb._Node**)((uint)node + 8));
            // The left child must be read before the node is deleted, because the loop continues
            // from it.
            node = *(std.pb._Node**)node;
            std.oy* val3 = (std.oy*)((uint)_Rootnode + 12);
            cqn((DrawingToolbox*)((uint)val3 + 4));
            delete((void*)_Rootnode);
            _Rootnode = node;
        }
    }

    internal static unsafe uint AllocatorMaxSize(std.pd* a)
    {
        uint num = 153391689;
        uint num2;
        if (0 < num)
        {
            num2 = num;
        }
        else
        {
            num2 = 1;
        }
        uint result1 = num2;
        return result1;
    }

    internal static unsafe std.pb._Node* NodeAllocatorAllocate(std.pn* a, uint _Count)
    {
        std.pb._Node* result1 = cwk(_Count, 0);
        return result1;
    }

    /// <summary>
    /// Runs the value teardown only; the memory is released separately through
    /// NodeAllocatorDeallocate.
    /// </summary>
    internal static unsafe void NodeAllocatorDestroy(std.pn* a, std.pb._Node* _Ptr)
    {
        std.oy* val2 = (std.oy*)((uint)_Ptr + 12);
        cqn((DrawingToolbox*)((uint)val2 + 4));
    }

    /// <summary>
    /// A null target is skipped, and the pointer value is copied into it.
    /// </summary>
    internal static unsafe void NodePtrAllocatorConstruct(std.po* a, std.pb._Node** _Ptr, std.pb._Node** _Val)
    {
        std.pb._Node** val2 = (std.pb._Node**)(void*)_Ptr;
        if (val2 != null)
        {
            *(int*)val2 = *(int*)_Val;
        }
    }

    /// <summary>
    /// Copies the key word, then copy-builds the toolbox at offset 4 from b's toolbox.
    /// </summary>
    [SpecialName]
    internal static unsafe std.oy* ToolboxPairCopy(std.oy* a, std.oy* b)
    {
        *(int*)a = *(int*)b;
        cqm((DrawingToolbox*)((uint)a + 4), (DrawingToolbox*)((uint)b + 4));
        return a;
    }

    internal static unsafe void DestroyNodePtr(std.pb._Node** _Ptr)
    {
    }

    internal static unsafe std.po* NodePtrAllocatorInit(std.po* a, std.pd* b)
    {
        return a;
    }

    internal static unsafe std.pn* NodeAllocatorInit(std.pn* a, std.pd* b)
    {
        return a;
    }

    internal static unsafe void DestroyNode(std.pb._Node* _Ptr)
    {
        std.oy* val1 = (std.oy*)((uint)_Ptr + 12);
        cqn((DrawingToolbox*)((uint)val1 + 4));
    }

    internal static unsafe void ConstructNodePtr(std.pb._Node** _Ptr, std.pb._Node** _Val)
    {
        std.pb._Node** val13 = (std.pb._Node**)(void*)_Ptr;
        if (val13 != null)
        {
            *(int*)val13 = *(int*)_Val;
        }
    }

    internal static unsafe std.ja* ValueAllocatorInit(std.ja* a, std.pd* b)
    {
        return a;
    }

    /// <summary>
    /// Always runs the pair's value teardown. Bit 0 of b decides whether the node memory is also
    /// freed. The pointer is returned in either case.
    /// </summary>
    internal static unsafe void* NodeScalarDelete(std.pb._Node* a, uint b)
    {
        std.oy* val2 = (std.oy*)((uint)a + 12);
        cqn((DrawingToolbox*)((uint)val2 + 4));
        if ((b & 1) != 0)
        {
            delete((void*)a);
        }
        return (void*)a;
    }

    internal static unsafe void NodeDestruct(std.pb._Node* a)
    {
        std.oy* val2 = (std.oy*)((uint)a + 12);
        cqn((DrawingToolbox*)((uint)val2 + 4));
    }

    /// <summary>
    /// Changes the current page only if the instance has a page list (pointer at offset 24) and
    /// page is below its count. The count is computed as (end at 100 minus begin at 96) shifted
    /// right by 2, which gives entries of 4-byte pointers. Example: begin 0x1000 and end 0x100C
    /// give 3 pages. A negative page is not rejected, and an out-of-range page is ignored silently.
    /// </summary>
    internal static unsafe void SetPage(FIPInstance* a, int page)
    {
        if (*(uint*)((uint)a + 24) != 0 && page < *(int*)(*(int*)((uint)a + 24) + 100) - *(int*)(*(int*)((uint)a + 24) + 96) >> 2)
        {
            *(int*)((uint)a + 28) = page;
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ConfigIsValid(FIPConfig* a)
    {
        bool result1 = true;
        return result1;
    }

    /// <summary>
    /// Builds an iterator at the first element. The range check reports through
    /// _invalid_parameter_noinfo when the container is null or the pointer lies outside [begin,
    /// end]. Word 0 of the iterator is set to the container's first word.
    /// </summary>
    internal static unsafe std.qi* PagesBegin(std.qh* a, std.qi* b)
    {
        FIPPage** _First = *(FIPPage***)((uint)a + 12);
        *(int*)b = 0;
        if (a == null || *(uint*)((uint)a + 12) > (uint)_First || !((uint)_First <= *(uint*)((uint)a + 16)))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)b = *(int*)a;
        *(FIPPage***)((uint)b + 4) = _First;
        std.qi* result1 = b;
        return result1;
    }

    /// <summary>
    /// Same as PagesBegin, but positions the iterator at end, one past the last element.
    /// </summary>
    internal static unsafe std.qi* PagesEnd(std.qh* a, std.qi* b)
    {
        FIPPage** _Last = *(FIPPage***)((uint)a + 16);
        *(int*)b = 0;
        if (a == null || *(uint*)((uint)a + 12) > (uint)_Last || !((uint)_Last <= *(uint*)((uint)a + 16)))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)b = *(int*)a;
        *(FIPPage***)((uint)b + 4) = _Last;
        std.qi* result1 = b;
        return result1;
    }

    internal static unsafe uint PagesSize(std.qh* a)
    {
        uint result1 = (uint)(*(int*)((uint)a + 16) - *(int*)((uint)a + 12) >> 2);
        return result1;
    }

    /// <summary>
    /// Bounds-checked element access on the page pointer vector. Begin is at offset 12 and end at
    /// 16, and each entry is 4 bytes. Example: _Pos 2 reads begin + 8.
    /// </summary>
    internal static unsafe FIPPage** PagesAt(std.qh* a, uint _Pos)
    {
        // Because _Pos is unsigned, the same check also catches negative indexes that were cast in
        // from int.
        if (_Pos >= (uint)(*(int*)((uint)a + 16) - *(int*)((uint)a + 12) >> 2))
        {
            _invalid_parameter_noinfo();
        }
        FIPPage** result1 = (FIPPage**)(*(uint*)((uint)a + 12) + _Pos * 4);
        return result1;
    }

    /// <summary>
    /// Layer-vector counterpart of PagesBegin, with the same offsets 12 and 16 and the same range
    /// check.
    /// </summary>
    internal static unsafe std.qk* LayersBegin(std.qj* a, std.qk* b)
    {
        FIPLayer** _First = (FIPLayer**)*(int*)((uint)a + 12);
        *(int*)b = 0;
        if (a == null || *(uint*)((uint)a + 12) > (uint)_First || !((uint)_First <= *(uint*)((uint)a + 16)))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)b = *(int*)a;
        *(int*)((uint)b + 4) = (int)_First;
        std.qk* result1 = b;
        return result1;
    }

    /// <summary>
    /// Layer-vector counterpart of PagesEnd.
    /// </summary>
    internal static unsafe std.qk* LayersEnd(std.qj* a, std.qk* b)
    {
        FIPLayer** _Last = (FIPLayer**)*(int*)((uint)a + 16);
        *(int*)b = 0;
        if (a == null || *(uint*)((uint)a + 12) > (uint)_Last || !((uint)_Last <= *(uint*)((uint)a + 16)))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)b = *(int*)a;
        *(int*)((uint)b + 4) = (int)_Last;
        std.qk* result1 = b;
        return result1;
    }

    /// <summary>
    /// Roots the font right away. This slot has no matching Free among these helpers.
    /// </summary>
    internal static unsafe msclr.ql* FontRootInit(msclr.ql* a, Font _ptr)
    {
        *(int*)a = (int)((IntPtr)GCHandle.Alloc((object)_ptr)).ToPointer();
        return a;
    }
}
