/*
 * Gathers low-level helpers for the rest of Module1. It has raw copy and fill routines for arrays
 * of LEDCondition, FIPPage and FIPLayer pointers, GCHandle slots that keep a managed Bitmap or
 * Graphics reachable from unmanaged memory, plane geometry, numeric conversions, and accessors for
 * a linked list and a vector of doubles stored as raw memory. The container helpers read fixed
 * byte offsets. A vector keeps an owner word at 0 and its first, last and capacity-end pointers at
 * 12, 16 and 20. An iterator holds an owner word at 0 and an element or node pointer at 4. A
 * rooted-object slot must be filled by an Init method before any Assign, Reset or read, because
 * those cast the stored int straight back to a GCHandle.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Returns the raw pointer held by the iterator; the tag argument only selects this overload.
    /// </summary>
    internal unsafe static LEDCondition** LedConditionCheckedBase(LEDCondition*** _It, std._Unchanged_checked_iterator_base_type_tag baseTag)
    {
        return *_It;
    }

    /// <summary>
    /// Copies the pointer range [_First, _Last) so that it ends just before _Dest, and returns the
    /// new start. The count is the byte span shifted right by 2, since each pointer is 4 bytes wide
    /// here: a 12-byte span moves 3 pointers to _Dest - 12. memmove_s tolerates overlapping source
    /// and target, which a backward shift inside one array needs.
    /// </summary>
    internal unsafe static LEDCondition** CopyBackwardLedConditions(LEDCondition** _First, LEDCondition** _Last, LEDCondition** _Dest, std.random_access_iterator_tag categoryTag, std._Scalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag checkedTag)
    {
        int count = (int)((nint)_Last - (nint)_First >> 2);
        LEDCondition** ptr = (LEDCondition**)((nint)_Dest - count * 4);
        // An empty range copies nothing, and the returned pointer is _Dest itself.
        if (count > 0)
        {
            memmove_s(ptr, (uint)(count * 4), _First, (uint)(count * 4));
        }
        return ptr;
    }

    /// <summary>
    /// Delegates to the unchecked uninitialized page copy, so pages are written forward from _Dest
    /// and the result is one past the last slot written; the tags only pick the overload.
    /// </summary>
    internal unsafe static FIPPage** MoveBackwardPages(FIPPage** _First, FIPPage** _Last, FIPPage** _Dest, std.PageAllocator* _Al, std._Undefined_move_tag moveTag, std._Range_checked_iterator_tag checkedTag)
    {
        return UncheckedUninitializedCopyPages(_First, _Last, _Dest, _Al);
    }

    /// <summary>
    /// Same backward copy as for LED conditions: 3 page pointers (12 bytes) land in the 12 bytes
    /// just below _Dest, and the start of that block is returned.
    /// </summary>
    internal unsafe static FIPPage** CopyBackwardPages(FIPPage** _First, FIPPage** _Last, FIPPage** _Dest, std.random_access_iterator_tag categoryTag, std._Scalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag checkedTag)
    {
        int count = (int)((nint)_Last - (nint)_First >> 2);
        FIPPage** ptr = (FIPPage**)((nint)_Dest - count * 4);
        if (count > 0)
        {
            memmove_s(ptr, (uint)(count * 4), _First, (uint)(count * 4));
        }
        return ptr;
    }

    /// <summary>
    /// Delegates to the unchecked uninitialized layer copy, so it writes forward from _Dest and
    /// returns one past the last slot written.
    /// </summary>
    internal unsafe static FIPLayer** MoveBackwardLayers(FIPLayer** _First, FIPLayer** _Last, FIPLayer** _Dest, std.LayerAllocator* _Al, std._Undefined_move_tag moveTag, std._Range_checked_iterator_tag checkedTag)
    {
        return UncheckedUninitializedCopyLayers(_First, _Last, _Dest, _Al);
    }

    /// <summary>
    /// Returns the raw pointer held by the layer iterator; the tag only selects this overload.
    /// </summary>
    internal unsafe static FIPLayer** LayerCheckedBase(FIPLayer*** _It, std._Unchanged_checked_iterator_base_type_tag baseTag)
    {
        return *_It;
    }

    /// <summary>
    /// Backward copy for layer pointers, with the same 4-byte-per-entry arithmetic and overlap
    /// handling as the LED condition version.
    /// </summary>
    internal unsafe static FIPLayer** CopyBackwardLayers(FIPLayer** _First, FIPLayer** _Last, FIPLayer** _Dest, std.random_access_iterator_tag categoryTag, std._Scalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag checkedTag)
    {
        int count = (int)((nint)_Last - (nint)_First >> 2);
        FIPLayer** ptr = (FIPLayer**)((nint)_Dest - count * 4);
        if (count > 0)
        {
            memmove_s(ptr, (uint)(count * 4), _First, (uint)(count * 4));
        }
        return ptr;
    }

    /// <summary>
    /// Each category lookup returns the tag pointer it is given, unchanged, and never reads the
    /// iterator argument.
    /// </summary>
    internal unsafe static std.random_access_iterator_tag* LedConditionIteratorCategory(std.random_access_iterator_tag* categoryTag, LEDCondition*** iterator)
    {
        return categoryTag;
    }

    internal unsafe static std.random_access_iterator_tag* PageIteratorCategory(std.random_access_iterator_tag* categoryTag, FIPPage*** iterator)
    {
        return categoryTag;
    }

    internal unsafe static std.random_access_iterator_tag* LayerIteratorCategory(std.random_access_iterator_tag* categoryTag, FIPLayer*** iterator)
    {
        return categoryTag;
    }

    /// <summary>
    /// Stores *_Val into _Count consecutive slots starting at _First, stepping 4 bytes per slot and
    /// re-reading *_Val each time; a count of zero writes nothing.
    /// </summary>
    internal unsafe static void FillLedConditions(LEDCondition** _First, uint _Count, LEDCondition** _Val, std._Range_checked_iterator_tag checkedTag)
    {
        while (_Count > 0u)
        {
            _Count -= 1u;
            *_First = *_Val;
            _First = (LEDCondition**)((nint)_First + 4);
        }
    }

    /// <summary>
    /// Same fill loop for page pointers: with _Count 3, slots _First, _First+4 and _First+8 receive
    /// *_Val.
    /// </summary>
    internal unsafe static void FillPages(FIPPage** _First, uint _Count, FIPPage** _Val, std._Range_checked_iterator_tag checkedTag)
    {
        while (_Count > 0u)
        {
            _Count -= 1u;
            *_First = *_Val;
            _First = (FIPPage**)((nint)_First + 4);
        }
    }

    /// <summary>
    /// Same fill loop for layer pointers.
    /// </summary>
    internal unsafe static void FillLayers(FIPLayer** _First, uint _Count, FIPLayer** _Val, std._Range_checked_iterator_tag checkedTag)
    {
        while (_Count > 0u)
        {
            _Count -= 1u;
            *_First = *_Val;
            _First = (FIPLayer**)((nint)_First + 4);
        }
    }

    /// <summary>
    /// Copies forward: count pointers from _First go to _Dest, and the result is _Dest plus count*4
    /// bytes, one past the last slot written. With 5 pointers (20 bytes) the result is _Dest + 20.
    /// The allocator is not used, since plain pointers need no construction.
    /// </summary>
    internal unsafe static LEDCondition** UninitializedCopyLedConditions(LEDCondition** _First, LEDCondition** _Last, LEDCondition** _Dest, std.LedConditionAllocator* allocator, std._Scalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag checkedTag)
    {
        uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
        LEDCondition** ptr = (LEDCondition**)((nint)_Dest + (int)(count * 4u));
        if (count > 0u)
        {
            memmove_s(_Dest, count * 4u, _First, count * 4u);
        }
        return ptr;
    }

    /// <summary>
    /// Forward copy for page pointers, with the same arithmetic and return value as the LED
    /// condition version.
    /// </summary>
    internal unsafe static FIPPage** UninitializedCopyPages(FIPPage** _First, FIPPage** _Last, FIPPage** _Dest, std.PageAllocator* allocator, std._Scalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag checkedTag)
    {
        uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
        FIPPage** ptr = (FIPPage**)((nint)_Dest + (int)(count * 4u));
        if (count > 0u)
        {
            memmove_s(_Dest, count * 4u, _First, count * 4u);
        }
        return ptr;
    }

    /// <summary>
    /// Forward copy for layer pointers, with the same arithmetic and return value as the LED
    /// condition version.
    /// </summary>
    internal unsafe static FIPLayer** UninitializedCopyLayers(FIPLayer** _First, FIPLayer** _Last, FIPLayer** _Dest, std.LayerAllocator* allocator, std._Scalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag checkedTag)
    {
        uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
        FIPLayer** ptr = (FIPLayer**)((nint)_Dest + (int)(count * 4u));
        if (count > 0u)
        {
            memmove_s(_Dest, count * 4u, _First, count * 4u);
        }
        return ptr;
    }

    /// <summary>
    /// Reads the 32-bit handle stored at byte offset 230404 inside the FIPBitmap and turns it back
    /// into a GCHandle to reach its Graphics. That word must hold a handle allocated earlier and
    /// still live, or the cast fails.
    /// </summary>
    internal unsafe static Graphics BitmapGraphics(FIPBitmap* value)
    {
        IntPtr handle = new IntPtr(*(int*)((nint)value + 230404));
        GCHandle gCHandle = (GCHandle)handle;
        return (Graphics)gCHandle.Target;
    }

    /// <summary>
    /// Allocates a normal GCHandle for target and stores it as a 32-bit int in the root's first
    /// word, which keeps the Bitmap reachable while the handle exists. Each call allocates a fresh
    /// handle, so a second call on the same root overwrites the earlier handle value.
    /// </summary>
    internal unsafe static msclr.BitmapAutoRoot* InitBitmapRoot(msclr.BitmapAutoRoot* root, Bitmap target)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(target);
        *(int*)root = handle.ToInt32();
        return root;
    }

    /// <summary>
    /// Assignment goes through ReplaceRootedBitmap, so the previously held Bitmap may be disposed
    /// before the slot takes _right.
    /// </summary>
    internal unsafe static msclr.BitmapAutoRoot* AssignBitmapRoot(msclr.BitmapAutoRoot* _left, Bitmap _right)
    {
        ReplaceRootedBitmap(_left, _right);
        return _left;
    }

    /// <summary>
    /// The root's first word must already hold a handle from InitBitmapRoot; the target is cast to
    /// Bitmap, so any other object type would throw.
    /// </summary>
    internal unsafe static Bitmap RootedBitmap(msclr.BitmapAutoRoot* root)
    {
        IntPtr handle = new IntPtr(*(int*)root);
        GCHandle gCHandle = (GCHandle)handle;
        return (Bitmap)gCHandle.Target;
    }

    /// <summary>
    /// Same handle allocation as InitBitmapRoot, for a Graphics slot.
    /// </summary>
    internal unsafe static msclr.GraphicsAutoRoot* InitGraphicsRoot(msclr.GraphicsAutoRoot* root, Graphics target)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(target);
        *(int*)root = handle.ToInt32();
        return root;
    }

    internal unsafe static msclr.GraphicsAutoRoot* AssignGraphicsRoot(msclr.GraphicsAutoRoot* _left, Graphics _right)
    {
        ReplaceRootedGraphics(_left, _right);
        return _left;
    }

    internal unsafe static Graphics RootedGraphics(msclr.GraphicsAutoRoot* root)
    {
        IntPtr handle = new IntPtr(*(int*)root);
        GCHandle gCHandle = (GCHandle)handle;
        return (Graphics)gCHandle.Target;
    }

    /// <summary>
    /// Reads the same slot in the same way as RootedGraphics.
    /// </summary>
    internal unsafe static Graphics RootedGraphicsTarget(msclr.GraphicsAutoRoot* root)
    {
        IntPtr handle = new IntPtr(*(int*)root);
        GCHandle gCHandle = (GCHandle)handle;
        return (Graphics)gCHandle.Target;
    }

    internal unsafe static msclr.BitmapAutoRoot* ResetBitmapRoot(msclr.BitmapAutoRoot* _left, Bitmap _right)
    {
        ReplaceRootedBitmap(_left, _right);
        return _left;
    }

    /// <summary>
    /// Same handle allocation pattern as InitBitmapRoot, applied to a BitmapRoot slot.
    /// </summary>
    internal unsafe static BitmapRoot* InitBitmapHandle(BitmapRoot* _ptr, Bitmap value)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(value);
        *(int*)_ptr = handle.ToInt32();
        return _ptr;
    }

    internal unsafe static msclr.GraphicsAutoRoot* ResetGraphicsRoot(msclr.GraphicsAutoRoot* _left, Graphics _right)
    {
        ReplaceRootedGraphics(_left, _right);
        return _left;
    }

    /// <summary>
    /// Same handle allocation pattern as InitGraphicsRoot, applied to a GraphicsRoot slot.
    /// </summary>
    internal unsafe static GraphicsRoot* InitGraphicsHandle(GraphicsRoot* _ptr, Graphics value)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(value);
        *(int*)_ptr = handle.ToInt32();
        return _ptr;
    }

    /// <summary>
    /// Swaps the Bitmap held by the existing handle in _left without allocating a new one. If the
    /// new object differs by reference from the current target, the old target is disposed when
    /// RootedBitmapValid reports the slot valid and the target is IDisposable, and then the same
    /// handle is retargeted. Passing the object already held does nothing, so that object is not
    /// disposed.
    /// </summary>
    internal unsafe static void ReplaceRootedBitmap(msclr.BitmapAutoRoot* _left, Bitmap _new_ptr)
    {
        GCHandle current = (GCHandle)new IntPtr(*(int*)_left);
        if (current.Target != _new_ptr)
        {
            if (RootedBitmapValid(_left))
            {
                IDisposable disposable = ((GCHandle)new IntPtr(*(int*)_left)).Target as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            GCHandle handle = (GCHandle)new IntPtr(*(int*)_left);
            // GCHandle is a struct wrapping the handle value, so setting Target on this local copy
            // updates the handle the slot refers to.
            handle.Target = _new_ptr;
        }
    }

    /// <summary>
    /// Graphics counterpart of ReplaceRootedBitmap, with the same order: compare, dispose if valid,
    /// then retarget the existing handle.
    /// </summary>
    internal unsafe static void ReplaceRootedGraphics(msclr.GraphicsAutoRoot* _left, Graphics _new_ptr)
    {
        GCHandle current = (GCHandle)new IntPtr(*(int*)_left);
        if (current.Target != _new_ptr)
        {
            if (RootedGraphicsValid(_left))
            {
                IDisposable disposable = ((GCHandle)new IntPtr(*(int*)_left)).Target as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            GCHandle handle = (GCHandle)new IntPtr(*(int*)_left);
            handle.Target = _new_ptr;
        }
    }

    /// <summary>
    /// Euclidean length: Length(3, 4) is 5.
    /// </summary>
    internal static double Length(double x, double y)
    {
        return Math.Sqrt(x * x + y * y);
    }

    /// <summary>
    /// Measures direction with Atan2(x, -y), so angle 0 points along negative y and the angle grows
    /// toward positive x. For example, (1, 0) gives π/2 and (0, 1) gives π.
    /// </summary>
    internal static double Angle(double x, double y)
    {
        double angle = Math.Atan2(x, -y);
        // Atan2 already returns a value in [-π, π], so these loops leave it unchanged; the bound
        // only keeps them from running on values far outside that range.
        if (Math.Abs(angle) < 1000.0)
        {
            while (angle > Math.PI)
            {
                angle -= 2 * Math.PI;
            }
            while (angle < -Math.PI)
            {
                angle += 2 * Math.PI;
            }
        }
        return angle;
    }

    /// <summary>
    /// AngleX and AngleY turn an angle back into a unit vector under Angle's convention: angle 0
    /// gives (0, -1) and π/2 gives (1, 0).
    /// </summary>
    internal static double AngleX(double angle)
    {
        return Math.Sin(angle);
    }

    internal static double AngleY(double angle)
    {
        return -Math.Cos(angle);
    }

    internal static double Dot(double x1, double y1, double x2, double y2)
    {
        return x1 * x2 + y1 * y2;
    }

    /// <summary>
    /// Distance between two points as the length of their difference vector: (1, 1) to (4, 5) is 5.
    /// </summary>
    internal static double Distance(double x1, double y1, double x2, double y2)
    {
        return Length(x2 - x1, y2 - y1);
    }

    /// <summary>
    /// Shortest distance from P to segment A1-A2, chosen among the distance to A1, the distance to
    /// A2, and the perpendicular distance. For example, with A1 (0,0), A2 (10,0) and P (5,3), both
    /// endpoint tests give 50, so the perpendicular branch returns |0 + 3*10 + 0| / 10 = 3.
    /// </summary>
    internal static double PointSegmentDistance(double px, double py, double a1x, double a1y, double a2x, double a2y)
    {
        double dx = px - a1x;
        double dy = py - a1y;
        double segmentDx = a2x - a1x;
        double segmentDy = a2y - a1y;
        double result;
        // A dot product that is not positive means the point lies behind or beside the first
        // endpoint (or the segment has no length), so the nearest point is that endpoint.
        if (dx * segmentDx + dy * segmentDy <= 0.0)
        {
            result = Math.Sqrt((px - a1x) * (px - a1x) + (py - a1y) * (py - a1y));
        }
        else
        {
            // Repeats the test from the A2 end with the segment reversed; a negative dot product
            // means P lies beyond A2.
            dx = px - a2x;
            dy = py - a2y;
            segmentDx *= -1.0;
            segmentDy *= -1.0;
            if (dx * segmentDx + dy * segmentDy < 0.0)
            {
                result = Math.Sqrt((px - a2x) * (px - a2x) + (py - a2y) * (py - a2y));
            }
            else
            {
                // Otherwise the perpendicular distance to the infinite line applies.
                result = Math.Abs((px * (a1y - a2y) + py * (a2x - a1x) + (a1x * a2y - a2x * a1y)) / Math.Sqrt((a2x - a1x) * (a2x - a1x) + (a2y - a1y) * (a2y - a1y)));
            }
        }
        return result;
    }

    /// <summary>
    /// Returns 0 when SegmentsIntersect reports a crossing. Otherwise it returns the smallest of
    /// the four endpoint-to-other-segment distances, which is where the minimum between
    /// non-crossing plane segments lies. Null output pointers tell SegmentsIntersect not to report
    /// the point.
    /// </summary>
    internal unsafe static double SegmentDistance(double a1x, double a1y, double a2x, double a2y, double b1x, double b1y, double b2x, double b2y)
    {
        bool intersects = SegmentsIntersect(a1x, a1y, a2x, a2y, b1x, b1y, b2x, b2y, null, null);
        double result;
        if (intersects)
        {
            result = 0.0;
        }
        else
        {
            double distanceA1 = PointSegmentDistance(a1x, a1y, b1x, b1y, b2x, b2y);
            double distanceA2 = PointSegmentDistance(a2x, a2y, b1x, b1y, b2x, b2y);
            double distanceB1 = PointSegmentDistance(b1x, b1y, a1x, a1y, a2x, a2y);
            double distanceB2 = PointSegmentDistance(b2x, b2y, a1x, a1y, a2x, a2y);
            double minDistance = distanceA1;
            if (distanceA2 < minDistance)
            {
                minDistance = distanceA2;
            }
            if (distanceB1 < minDistance)
            {
                minDistance = distanceB1;
            }
            if (distanceB2 < minDistance)
            {
                minDistance = distanceB2;
            }
            result = minDistance;
        }
        return result;
    }

    /// <summary>
    /// Finds where the line through A meets the line through B, as A1 + t(A2 - A1). Here t is the
    /// dot product of B's normal (b1y - b2y, b2x - b1x) with (B1 - A1), divided by its dot product
    /// with A's direction. The crossing point is written to any non-null output even when the
    /// result is false. The result is true only if t lies in [0, 1] and the point lies within B's
    /// length of both B endpoints.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool SegmentsIntersect(double a1x, double a1y, double a2x, double a2y, double b1x, double b1y, double b2x, double b2y, double* pt_x, double* pt_y)
    {
        bool result = true;
        // When either segment has zero length, true is returned only for a shared endpoint
        // involving A1 or A2. Otherwise result stays false for the rest of the method, although
        // the crossing point is still computed and written.
        if (a1x == a2x && a1y == a2y || b1x == b2x && b1y == b2y)
        {
            result = false;
            if (a1x == b1x && a1y == b1y || a1x == b2x && a1y == b2y)
            {
                if (pt_x != null)
                {
                    *pt_x = a1x;
                }
                if (pt_y != null)
                {
                    *pt_y = a1y;
                }
                return true;
            }
            if (a2x == b1x && a2y == b1y || a2x == b2x && a2y == b2y)
            {
                if (pt_x != null)
                {
                    *pt_x = a2x;
                }
                if (pt_y != null)
                {
                    *pt_y = a2y;
                }
                return true;
            }
        }
        double dxA = a2x - a1x;
        double dyA = a2y - a1y;
        double offsetX = b1x - a1x;
        double offsetY = b1y - a1y;
        double normalX = b1y - b2y;
        double normalY = b2x - b1x;
        // Example: A (0,0)-(2,2) and B (0,2)-(2,0) give normal (2,2) and offset (0,2), so t = 4 /
        // 8 = 0.5 and the crossing point is (1,1).
        double t = Dot(normalX, normalY, offsetX, offsetY) / Dot(normalX, normalY, dxA, dyA);
        double crossX = a1x + t * dxA;
        double crossY = a1y + t * dyA;
        if (pt_x != null)
        {
            *pt_x = crossX;
        }
        if (pt_y != null)
        {
            *pt_y = crossY;
        }
        if (t < 0.0 || t > 1.0)
        {
            result = false;
        }
        // The crossing point already lies on B's line, so being no farther than B's length from
        // either endpoint places it between them.
        double lengthB = Distance(b1x, b1y, b2x, b2y);
        if (Distance(crossX, crossY, b1x, b1y) > lengthB || Distance(crossX, crossY, b2x, b2y) > lengthB)
        {
            result = false;
        }
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool InRect(double px, double py, double x1, double y1, double x2, double y2)
    {
        double minX = x1;
        double maxX = x2;
        double minY = y1;
        double maxY = y2;
        if (x1 > x2)
        {
            minX = x2;
            maxX = x1;
        }
        if (y1 > y2)
        {
            minY = y2;
            maxY = y1;
        }
        return px >= minX && px <= maxX && py >= minY && py <= maxY;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool InRect(int px, int py, int x1, int y1, int x2, int y2)
    {
        int minX = x1;
        int maxX = x2;
        int minY = y1;
        int maxY = y2;
        if (x1 > x2)
        {
            minX = x2;
            maxX = x1;
        }
        if (y1 > y2)
        {
            minY = y2;
            maxY = y1;
        }
        return px >= minX && px <= maxX && py >= minY && py <= maxY;
    }

    /// <summary>
    /// Returns 1, -1 or 0; NaN fails both comparisons and gives 0.
    /// </summary>
    internal static sbyte Sign(double num)
    {
        sbyte result;
        if (num > 0.0)
        {
            result = 1;
        }
        else
        {
            if (num < 0.0)
            {
                result = -1;
            }
            else
            {
                result = 0;
            }
        }
        return result;
    }

    internal static sbyte Sign(int num)
    {
        sbyte result;
        if (num > 0)
        {
            result = 1;
        }
        else
        {
            if (num < 0)
            {
                result = -1;
            }
            else
            {
                result = 0;
            }
        }
        return result;
    }

    /// <summary>
    /// The C# remainder keeps the sign of the dividend: Fraction(3.75) is 0.75 and Fraction(-2.25)
    /// is -0.25.
    /// </summary>
    internal static double Fraction(double num)
    {
        return num % 1.0;
    }

    /// <summary>
    /// Rounds to the nearest multiple of step, with halves going up. RoundTo(7, 5) is floor(1.9)*5
    /// = 5, and RoundTo(7.5, 5) is floor(2.0)*5 = 10. For -2.5 with step 5, floor(0) gives 0.
    /// </summary>
    internal static double RoundTo(double num, double step)
    {
        return Math.Floor(num / step + 0.5) * step;
    }

    /// <summary>
    /// True when num falls in the second half of each 2*scale period: with scale 5, 7 % 10 = 7
    /// gives true and 12 % 10 = 2 gives false. A negative num gives a non-positive remainder, so
    /// with a positive scale it is false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool InUpperHalf(int num, int scale)
    {
        return num % (scale * 2) >= scale;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool InUpperHalf(double num, double scale)
    {
        return num % (scale * 2.0) >= scale;
    }

    /// <summary>
    /// Degrees to radians: 180 gives π. ToDegrees is the inverse.
    /// </summary>
    internal static double ToRadians(double num)
    {
        return num * Math.PI / 180.0;
    }

    internal static double ToDegrees(double num)
    {
        return num * 180.0 / Math.PI;
    }

    internal static int RoundUpToPower(int num, int @base)
    {
        return (int)(Math.Pow(@base, ceil(Math.Log(num) / Math.Log(@base))) + 0.5);
    }

    /// <summary>
    /// Doubles from 1 until the value reaches input: 100 gives 128, 64 stays 64, and any input of 1
    /// or less returns 1.
    /// </summary>
    internal static int RoundUpToPowerOfTwo(int input)
    {
        int power = 1;
        while (power < input)
        {
            power <<= 1;
        }
        return power;
    }

    /// <summary>
    /// Maps a value in [-1, 1] to an sbyte using 127.1 above zero and 128.1 below, so 1.0 reaches
    /// 127 and -1.0 reaches -128 after truncation toward zero. For example, 0.5 gives 63 (from
    /// 63.55).
    /// </summary>
    internal static sbyte ToSByte(double num)
    {
        sbyte result;
        if (num >= 0.0)
        {
            result = (sbyte)(int)(num * 127.1);
        }
        else
        {
            result = (sbyte)(int)(num * 128.1);
        }
        return result;
    }

    /// <summary>
    /// Same scheme for a 16-bit range: 1.0 gives 32767, -1.0 gives -32768, and 0.5 gives 16383.
    /// </summary>
    internal static short ToShort(double num)
    {
        short result;
        if (num >= 0.0)
        {
            result = (short)(int)(num * 32767.1);
        }
        else
        {
            result = (short)(int)(num * 32768.1);
        }
        return result;
    }

    /// <summary>
    /// Inverse of ToSByte with the same split scale: 127 gives 1.0, -128 gives -1.0, and 63 gives
    /// about 0.496.
    /// </summary>
    internal static double FromSByte(sbyte approx)
    {
        double result;
        if (approx >= 0)
        {
            result = approx / 127.0;
        }
        else
        {
            result = approx / 128.0;
        }
        return result;
    }

    /// <summary>
    /// Inverse of ToShort: 32767 gives 1.0 and -32768 gives -1.0.
    /// </summary>
    internal static double FromShort(short approx)
    {
        double result;
        if (approx >= 0)
        {
            result = approx / 32767.0;
        }
        else
        {
            result = approx / 32768.0;
        }
        return result;
    }

    /// <summary>
    /// Builds the end iterator: the node pointer is the head node stored at list offset 20, and the
    /// owner word is copied from the list's first word. The list pointer is checked for null only
    /// after offset 20 has been read.
    /// </summary>
    internal unsafe static std.DoubleList.const_iterator* ListEnd(std.DoubleList* list, std.DoubleList.const_iterator* result)
    {
        std.DoubleListNodeBase._Node* head = (std.DoubleListNodeBase._Node*)(*(int*)((nint)list + 20));
        *(int*)result = 0;
        *(int*)((nint)result + 4) = (int)head;
        if (list == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)result = *(int*)list;
        return result;
    }

    /// <summary>
    /// The element count is the 32-bit word at list offset 24.
    /// </summary>
    internal unsafe static uint ListSize(std.DoubleList* list)
    {
        return (uint)(*(int*)((nint)list + 24));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ListIteratorNotEqual(std.DoubleList.const_iterator* left, std.DoubleList.const_iterator* _Right)
    {
        // Inherits ListIteratorEqual's requirement that both iterators belong to the same list.
        return !ListIteratorEqual(left, _Right);
    }

    /// <summary>
    /// The iterator points at the first element (vector offset 12) and takes the vector's owner
    /// word. The check rejects a null vector or a pointer outside [first, last]; for an empty
    /// vector, first equals last and passes.
    /// </summary>
    internal unsafe static std.DoubleVectorIterator* VectorBegin(std.DoubleVector* vector, std.DoubleVectorIterator* result)
    {
        double* first = (double*)(*(int*)((nint)vector + 12));
        *(int*)result = 0;
        if (vector == null || (uint)(*(int*)((nint)vector + 12)) > (uint)first || !((uint)first <= (uint)(*(int*)((nint)vector + 16))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)result = *(int*)vector;
        *(int*)((nint)result + 4) = (int)first;
        return result;
    }

    /// <summary>
    /// Const-iterator version with the same layout and checks.
    /// </summary>
    internal unsafe static std.DoubleVectorConstIterator* VectorBegin(std.DoubleVector* vector, std.DoubleVectorConstIterator* result)
    {
        double* first = (double*)(*(int*)((nint)vector + 12));
        *(int*)result = 0;
        if (vector == null || (uint)(*(int*)((nint)vector + 12)) > (uint)first || !((uint)first <= (uint)(*(int*)((nint)vector + 16))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)result = *(int*)vector;
        *(int*)((nint)result + 4) = (int)first;
        return result;
    }

    /// <summary>
    /// The end iterator points at the last pointer (offset 16), one past the final element.
    /// </summary>
    internal unsafe static std.DoubleVectorIterator* VectorEnd(std.DoubleVector* vector, std.DoubleVectorIterator* result)
    {
        double* last = (double*)(*(int*)((nint)vector + 16));
        *(int*)result = 0;
        if (vector == null || (uint)(*(int*)((nint)vector + 12)) > (uint)last || !((uint)last <= (uint)(*(int*)((nint)vector + 16))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)result = *(int*)vector;
        *(int*)((nint)result + 4) = (int)last;
        return result;
    }

    /// <summary>
    /// Const-iterator version of VectorEnd.
    /// </summary>
    internal unsafe static std.DoubleVectorConstIterator* VectorEnd(std.DoubleVector* vector, std.DoubleVectorConstIterator* result)
    {
        double* last = (double*)(*(int*)((nint)vector + 16));
        *(int*)result = 0;
        if (vector == null || (uint)(*(int*)((nint)vector + 12)) > (uint)last || !((uint)last <= (uint)(*(int*)((nint)vector + 16))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)result = *(int*)vector;
        *(int*)((nint)result + 4) = (int)last;
        return result;
    }

    /// <summary>
    /// Byte span between last and first divided by 8, since each double is 8 bytes: 40 bytes means
    /// 5 elements.
    /// </summary>
    internal unsafe static uint VectorSize(std.DoubleVector* vector)
    {
        return (uint)(*(int*)((nint)vector + 16) - *(int*)((nint)vector + 12) >> 3);
    }

    /// <summary>
    /// Positions from 0 to size-1 pass; position 5 on a 5-element vector is reported through
    /// _invalid_parameter_noinfo. The address returned is first + _Pos*8.
    /// </summary>
    internal unsafe static double* VectorAt(std.DoubleVector* vector, uint _Pos)
    {
        if (_Pos >= (uint)(*(int*)((nint)vector + 16) - *(int*)((nint)vector + 12) >> 3))
        {
            _invalid_parameter_noinfo();
        }
        return (double*)(*(int*)((nint)vector + 12) + (int)(_Pos * 8u));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool VectorIteratorNotEqual(std.DoubleVectorConstIterator* left, std.DoubleVectorConstIterator* _Right)
    {
        return !VectorIteratorEqual(left, _Right);
    }

    /// <summary>
    /// A node's next link is its first word, so the node pointer itself addresses it; the stored
    /// double sits at byte offset 8.
    /// </summary>
    internal unsafe static std.DoubleListNodeBase._Node** ListNextNode(std.DoubleListNodeBase._Node* _Pnode)
    {
        return (std.DoubleListNodeBase._Node**)_Pnode;
    }

    internal unsafe static double* ListNodeValue(std.DoubleListNodeBase._Node* _Pnode)
    {
        return (double*)((nint)_Pnode + 8);
    }

    /// <summary>
    /// The double allocator holds no state, so construction and assignment just return the object
    /// given.
    /// </summary>
    internal unsafe static std.DoubleAllocator* InitAllocator(std.DoubleAllocator* allocator)
    {
        return allocator;
    }

    [SpecialName]
    internal unsafe static std.DoubleAllocator* AssignAllocator(std.DoubleAllocator* left, std.DoubleAllocator* right)
    {
        return left;
    }

    /// <summary>
    /// Stores the node pointer and then the owner word taken from the list, so the iterator
    /// compares equal only to iterators from the same list.
    /// </summary>
    internal unsafe static std.DoubleList.const_iterator* InitListIterator(std.DoubleList.const_iterator* iterator, std.DoubleListNodeBase._Node* _Pnode, std.DoubleList* _Plist)
    {
        *(int*)iterator = 0;
        *(int*)((nint)iterator + 4) = (int)_Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = *(int*)_Plist;
        return iterator;
    }

    /// <summary>
    /// Both iterators must carry the same nonzero owner word, or the mismatch is reported first;
    /// equality then means the same node pointer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ListIteratorEqual(std.DoubleList.const_iterator* left, std.DoubleList.const_iterator* _Right)
    {
        if (!(*(int*)left != 0 && *(int*)left == *(int*)_Right))
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((nint)left + 4) == *(int*)((nint)_Right + 4);
    }

    /// <summary>
    /// Capacity is (capacity end - first) / 8, and 0 when no storage has been allocated.
    /// </summary>
    internal unsafe static uint VectorCapacity(std.DoubleVector* vector)
    {
        int result;
        if (*(int*)((nint)vector + 12) == 0)
        {
            result = 0;
        }
        else
        {
            result = *(int*)((nint)vector + 20) - *(int*)((nint)vector + 12) >> 3;
        }
        return (uint)result;
    }

    /// <summary>
    /// Starts by clearing all three pointers. For a nonzero capacity it allocates room for
    /// _Capacity doubles, sets first and last equal (so the vector is empty), and places the
    /// capacity end at first + _Capacity*8. Zero capacity returns false. 536870911 is 2^29 - 1, the
    /// largest count whose byte size fits in 32 bits.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool VectorReserve(std.DoubleVector* vector, uint _Capacity)
    {
        *(int*)((nint)vector + 12) = 0;
        *(int*)((nint)vector + 16) = 0;
        *(int*)((nint)vector + 20) = 0;
        bool result;
        if (_Capacity == 0u)
        {
            result = false;
        }
        else
        {
            uint maxSize = 536870911u;
            if (maxSize < _Capacity)
            {
                ThrowDoubleVectorTooLong();
            }
            else
            {
                *(int*)((nint)vector + 12) = (int)AllocateRawDoubles(_Capacity, 0);
                *(int*)((nint)vector + 16) = *(int*)((nint)vector + 12);
                *(int*)((nint)vector + 20) = *(int*)((nint)vector + 12) + (int)_Capacity * 8;
            }
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Frees any storage with delete and zeroes the three pointers, leaving an empty vector with
    /// capacity 0.
    /// </summary>
    internal unsafe static void VectorTidy(std.DoubleVector* vector)
    {
        if (*(int*)((nint)vector + 12) != 0)
        {
            delete((void*)(*(int*)((nint)vector + 12)));
        }
        *(int*)((nint)vector + 12) = 0;
        *(int*)((nint)vector + 16) = 0;
        *(int*)((nint)vector + 20) = 0;
    }

    /// <summary>
    /// Rejects a null container or a pointer outside the container's [first, last] range before
    /// storing the owner word and the pointer.
    /// </summary>
    internal unsafe static std.DoubleVectorConstIterator* InitConstVectorIterator(std.DoubleVectorConstIterator* iterator, double* _Ptr, std._Container_base_aux* _Pvector)
    {
        *(int*)iterator = 0;
        if (_Pvector == null || (uint)(*(int*)((nint)_Pvector + 12)) > (uint)_Ptr || !((uint)_Ptr <= (uint)(*(int*)((nint)_Pvector + 16))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = *(int*)_Pvector;
        *(int*)((nint)iterator + 4) = (int)_Ptr;
        return iterator;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool VectorIteratorEqual(std.DoubleVectorConstIterator* left, std.DoubleVectorConstIterator* _Right)
    {
        if (!(*(int*)left != 0 && *(int*)left == *(int*)_Right))
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((nint)left + 4) == *(int*)((nint)_Right + 4);
    }

    /// <summary>
    /// Mutable-iterator version with the same range check as InitConstVectorIterator.
    /// </summary>
    internal unsafe static std.DoubleVectorIterator* InitVectorIterator(std.DoubleVectorIterator* iterator, double* _Ptr, std._Container_base_aux* _Pvector)
    {
        *(int*)iterator = 0;
        if (_Pvector == null || (uint)(*(int*)((nint)_Pvector + 12)) > (uint)_Ptr || !((uint)_Ptr <= (uint)(*(int*)((nint)_Pvector + 16))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = *(int*)_Pvector;
        *(int*)((nint)iterator + 4) = (int)_Ptr;
        return iterator;
    }

    /// <summary>
    /// Zeroes the owner word, detaching the iterator; later comparisons with it then fail the owner
    /// check.
    /// </summary>
    internal unsafe static std.DoubleIteratorBaseA* ClearOwner(std.DoubleIteratorBaseA* value)
    {
        *(int*)value = 0;
        return value;
    }

    internal unsafe static std.DoubleIteratorBaseB* ClearOwner(std.DoubleIteratorBaseB* value)
    {
        *(int*)value = 0;
        return value;
    }

    internal unsafe static std.DoubleIteratorBaseC* ClearOwner(std.DoubleIteratorBaseC* value)
    {
        *(int*)value = 0;
        return value;
    }

    internal unsafe static std.DoubleIteratorBaseD* ClearOwner(std.DoubleIteratorBaseD* value)
    {
        *(int*)value = 0;
        return value;
    }

    /// <summary>
    /// The count is not used; the whole block is released with delete.
    /// </summary>
    internal unsafe static void DeallocateDoubles(std.DoubleAllocator* allocator, double* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    internal unsafe static double* AllocateDoubles(std.DoubleAllocator* allocator, uint _Count)
    {
        return AllocateRawDoubles(_Count, 0);
    }

    /// <summary>
    /// Matches the limit VectorReserve enforces.
    /// </summary>
    internal unsafe static uint VectorMaxSize(std.DoubleVector* vector)
    {
        return 536870911u;
    }

    /// <summary>
    /// Doubles need no destruction, so the body is empty.
    /// </summary>
    internal unsafe static void DestroyVectorRange(std.DoubleVector* vector, double* _First, double* _Last)
    {
    }

    /// <summary>
    /// Returns left minus right in elements: a 24-byte gap gives 3. Both iterators must share a
    /// nonzero owner.
    /// </summary>
    internal unsafe static int ConstVectorIteratorDistance(std.DoubleVectorConstIterator* left, std.DoubleVectorConstIterator* _Right)
    {
        if (!(*(int*)left != 0 && *(int*)left == *(int*)_Right))
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((nint)left + 4) - *(int*)((nint)_Right + 4) >> 3;
    }

    internal unsafe static uint AllocatorMaxSize(std.DoubleAllocator* allocator)
    {
        return 536870911u;
    }

    /// <summary>
    /// Advances through the const-iterator routine; the two iterator types share the same layout,
    /// so the cast addresses the same words.
    /// </summary>
    internal unsafe static std.DoubleVectorIterator* AdvanceVectorIterator(std.DoubleVectorIterator* iterator, int _Off)
    {
        AdvanceDoubleVectorIterator((std.DoubleVectorConstIterator*)iterator, _Off);
        return iterator;
    }

    /// <summary>
    /// Uses the allocator stored at vector offset 8 for the unchecked copy into raw storage.
    /// </summary>
    internal unsafe static double* UninitializedCopyToVector(std.DoubleVector* vector, std.DoubleVectorConstIterator _First, std.DoubleVectorConstIterator _Last, double* _Ptr)
    {
        return UncheckedUninitializedCopyDoubles(_First, _Last, _Ptr, (std.DoubleAllocator*)((nint)vector + 8));
    }

    internal unsafe static std.AuxContAllocator* RebindAllocator(std.AuxContAllocator* left, std.DoubleAllocator* right)
    {
        return left;
    }

    internal unsafe static void DestroyDoubles(double* _First, double* _Last, std.DoubleAllocator* _Al)
    {
    }

    /// <summary>
    /// Writes *_Val into each slot from _First up to, but not including, _Last.
    /// </summary>
    internal unsafe static void FillDoubles(double* _First, double* _Last, double* _Val)
    {
        for (double* ptr = _First; ptr != _Last; ptr++)
        {
            *ptr = *_Val;
        }
    }

    internal unsafe static int VectorIteratorDistance(std.DoubleVectorIterator* left, std.DoubleVectorConstIterator* _Right)
    {
        // Forwards to the const distance, so the same owner check applies.
        return ConstVectorIteratorDistance((std.DoubleVectorConstIterator*)left, _Right);
    }

    /// <summary>
    /// Returns the element pointer stored in the iterator's second word.
    /// </summary>
    internal unsafe static double* VectorIteratorPointer(std.DoubleVectorIterator* _It)
    {
        return (double*)(*(int*)((nint)_It + 4));
    }
}
