using System.Runtime.InteropServices;

  internal unsafe partial class Module1
  {
    /// <summary>
    /// Builds a checked vector iterator in 'a': word 0 is the owning container, word 4 the element
    /// pointer. The pointer must lie within the container's first-to-last range at offsets 12 and
    /// 16, end included; otherwise the invalid-parameter handler runs before the fields are
    /// written.
    /// </summary>
    internal static std.vd* dpx(std.vd* a, X52ProPage** _Ptr, std._Container_base_aux* _Pvector)
    {
      *(int*)a = 0;
      // A null container also fails this test, so a default iterator cannot be bound here.
      if (_Pvector == null || (uint)*(int*)((nint)_Pvector + 12) > (uint)_Ptr || !((uint)_Ptr <= (uint)*(int*)((nint)_Pvector + 16)))
        _invalid_parameter_noinfo();
      *(int*)a = *(int*)_Pvector;
      *(int*)((nint)a + 4) = (int)_Ptr;
      return a;
    }

    internal static int dpz(std.ui* a, std.ui* _Right)
    {
      // Both iterators must be bound, and bound to the same container; subtracting positions from
      // two different vectors has no meaning.
      if (( ((byte)((*(uint*)a != 0) ? byte.MaxValue : 0)) == 0 || *(int*)a != *(int*)_Right ))
        _invalid_parameter_noinfo();
      // The difference in bytes is shifted right by 2 to count 4-byte elements, e.g. positions
      // 0x1010 and 0x1000 give 16 >> 2 = 4.
      return *(int*)((nint)a + 4) - *(int*)((nint)_Right + 4) >> 2;
    }

    internal static uint dqa(std.hp* a)
    {
      // Largest element count for 4-byte elements in a 32-bit address space: 0x3FFFFFFF, about 4
      // GiB / 4. The guard keeps the result at least 1.
      uint num = 1073741823u;
      return 0u < num ? num : 1u;
    }

    internal static uint dqb(std.ul* a)
    {
      uint num = 1073741823u;
      return 0u < num ? num : 1u;
    }

    /// <summary>
    /// The node's flag bytes sit past the stored value; offset 44 is the byte just before the
    /// is-nil marker at 45 that the tree walks test.
    /// </summary>
    internal static sbyte* dqe(std.rb._Node* _Pnode)
    {
      return (sbyte*)((nint)_Pnode + 44);
    }

    internal static uint dqg(std.qn* a)
    {
      // This limit is 0x07FFFFFF, the count bound for 32-byte nodes, i.e. 4 GiB / 32.
      uint num = 134217727u;
      return 0u < num ? num : 1u;
    }

    internal static std.rb._Node** dqi(std.qn* a)
    {
      // Word 24 of the tree object holds the head (sentinel) node pointer.
      return (std.rb._Node**)*(int*)((nint)a + 24);
    }

    internal static uint dqn(std.uk* a)
    {
      uint num = 1073741823u;
      return 0u < num ? num : 1u;
    }

    internal static void dqo(std.uk* a, X52ProPage** _First, X52ProPage** _Last)
    {
    }

    internal static void dqq(std.vi* a, X52ProPage** _Ptr, uint __unnamed001)
    {
      // The count argument is not needed, because the block came from a single allocation and is
      // released whole.
      delete((void*)_Ptr);
    }

    internal static X52ProPage** dqr(std.vi* a, uint _Count)
    {
      return dsl(_Count, 0);
    }

    internal static std.qn.iterator* dqt(std.qn.iterator* a)
    {
      dqu((std.qn.const_iterator*)a);
      return a;
    }

    internal static std.vd* dqw(std.vd* a, int _Off)
    {
      dro((std.ui*)a, _Off);
      return a;
    }

    internal static std.ui* dqx(std.ui* a, X52ProPage** _Ptr, std._Container_base_aux* _Pvector)
    {
      *(int*)a = 0;
      if (_Pvector == null || (uint)*(int*)((nint)_Pvector + 12) > (uint)_Ptr || !((uint)_Ptr <= (uint)*(int*)((nint)_Pvector + 16)))
        _invalid_parameter_noinfo();
      *(int*)a = *(int*)_Pvector;
      *(int*)((nint)a + 4) = (int)_Ptr;
      return a;
    }

    /// <summary>
    /// Fills a fresh tree node in place: left, parent and right links at 0, 4 and 8, the int value
    /// at 12, the colour byte at 16, and the is-nil byte at 17 cleared. This marks it as a real
    /// node rather than the sentinel.
    /// </summary>
    internal static std.go._Node* dqy(
      std.go._Node* a,
      std.go._Node* _Larg,
      std.go._Node* _Parg,
      std.go._Node* _Rarg,
      int* _Val,
      sbyte _Carg)
    {
      *(int*)a = (int)_Larg;
      *(int*)((nint)a + 4) = (int)_Parg;
      *(int*)((nint)a + 8) = (int)_Rarg;
      *(int*)((nint)a + 12) = *_Val;
      *(sbyte*)((nint)a + 16) = _Carg;
      *(sbyte*)((nint)a + 17) = 0;
      return a;
    }

    internal static std.vl* dra(std.vl* a)
    {
      *(int*)a = 0;
      return a;
    }

    internal static std.vm* drb(std.vm* a)
    {
      *(int*)a = 0;
      return a;
    }

    /// <summary>
    /// Frees a whole subtree. It recurses on the right child (word 8) and loops down the left child
    /// (word 0), so the stack depth follows only right-branch depth. The loop ends at the sentinel,
    /// whose byte at 45 is nonzero.
    /// </summary>
    internal static void drc(std.cy* a, std.ii._Node* _Rootnode)
    {
      for (std.ii._Node* next = _Rootnode; *(sbyte*)((nint)next + 45) == 0; _Rootnode = next)
      {
        drc(a, (std.ii._Node*)*(int*)((nint)next + 8));
        // The left link is read before the node is freed below; reading it after the delete would
        // touch released memory.
        next = (std.ii._Node*)*(int*)next;
        std.fh* value = (std.fh*)((nint)_Rootnode + 12);
        // The stored value at offset 12 is destroyed before its node memory is released.
        egh((std.RawBlock*)value);
        delete((void*)_Rootnode);
      }
    }

    internal static void dre(std.ve* a, std.ii._Node** _Ptr, std.ii._Node** _Val)
    {
      std.ii._Node** _Ptr1 = _Ptr;
      if (_Ptr1 != null)
        *(int*)_Ptr1 = *(int*)_Val;
    }

    /// <summary>
    /// The same erase walk as above, for the other tree type, whose stored value is also at offset
    /// 12.
    /// </summary>
    internal static void drf(std.qn* a, std.rb._Node* _Rootnode)
    {
      for (std.rb._Node* next = _Rootnode; *(sbyte*)((nint)next + 45) == 0; _Rootnode = next)
      {
        drf(a, (std.rb._Node*)*(int*)((nint)next + 8));
        next = (std.rb._Node*)*(int*)next;
        std.qo* value = (std.qo*)((nint)_Rootnode + 12);
        egh((std.RawBlock*)value);
        delete((void*)_Rootnode);
      }
    }

    internal static uint drj(std.uv* a)
    {
      uint num = 134217727u;
      return 0u < num ? num : 1u;
    }

    internal static std.rb._Node* drk(std.vg* a, uint _Count)
    {
      return dsp(_Count, 0);
    }

    internal static void drl(std.vg* a, std.rb._Node* _Ptr)
    {
      std.qo* a1 = (std.qo*)((nint)_Ptr + 12);
      egh((std.RawBlock*)a1);
    }

    internal static void drm(std.vh* a, std.rb._Node** _Ptr, std.rb._Node** _Val)
    {
      std.rb._Node** _Ptr1 = _Ptr;
      if (_Ptr1 != null)
        *(int*)_Ptr1 = *(int*)_Val;
    }

    internal static uint drn(std.vi* a)
    {
      uint num = 1073741823u;
      return 0u < num ? num : 1u;
    }

    internal static void drv(
      DeviceInstance** _First,
      DeviceInstance** _Last,
      std.ul* _Al)
    {
    }

    /// <summary>
    /// Fills [_First, _Last) with one pointer value. An empty range writes nothing.
    /// </summary>
    internal static void drz(DeviceInstance** _First, DeviceInstance** _Last, DeviceInstance** _Val)
    {
      while (_First != _Last)
        *(int*)_First++ = *(int*)_Val;
    }

    internal static std.ja* dsb(std.ja* a, std.ul* b)
    {
      return a;
    }

    internal static void dsd(std.ii._Node** _Ptr)
    {
    }

    internal static void dse(std.rb._Node** _Ptr)
    {
    }

    internal static void dsg(X52ProPage** _First, X52ProPage** _Last, X52ProPage** _Val)
    {
      while (_First != _Last)
        *(int*)_First++ = *(int*)_Val;
    }

    internal static std.ve* dsi(std.ve* a, std.kw* b)
    {
      return a;
    }

    internal static std.vh* dsj(std.vh* a, std.uv* b)
    {
      return a;
    }

    internal static void dsk(
      X52ProPage** _First,
      X52ProPage** _Last,
      std.vi* _Al)
    {
    }

    internal static std.ij* dsm(std.ij* a, std.kw* b)
    {
      return a;
    }

    internal static void dsn(std.ii._Node** _Ptr, std.ii._Node** _Val)
    {
      std.ii._Node** _Ptr1 = _Ptr;
      if (_Ptr1 == null)
        return;
      *(int*)_Ptr1 = *(int*)_Val;
    }

    internal static std.vg* dso(std.vg* a, std.uv* b)
    {
      return a;
    }

    internal static void dsq(std.rb._Node* _Ptr)
    {
      std.qo* a = (std.qo*)((nint)_Ptr + 12);
      egh((std.RawBlock*)a);
    }

    internal static void dsr(std.rb._Node** _Ptr, std.rb._Node** _Val)
    {
      std.rb._Node** _Ptr1 = _Ptr;
      if (_Ptr1 == null)
        return;
      *(int*)_Ptr1 = *(int*)_Val;
    }

    internal static std.ja* dss(std.ja* a, std.kw* b)
    {
      return a;
    }

    internal static std.ja* dst(std.ja* a, std.uv* b)
    {
      return a;
    }

    internal static void* dsu(std.rb._Node* a, uint b)
    {
      std.qo* a1 = (std.qo*)((nint)a + 12);
      egh((std.RawBlock*)a1);
      // Bit 0 of the flag chooses between destroying the value only and also freeing the node. The
      // pointer is returned either way and must not be used after a free.
      if ((b & 1u) != 0u)
        delete((void*)a);
      return (void*)a;
    }

    internal static void dsv(std.rb._Node* a)
    {
      std.qo* a1 = (std.qo*)((nint)a + 12);
      egh((std.RawBlock*)a1);
    }

    internal static DeviceInstance** dsw(DeviceInstance*** _It)
    {
      return *(DeviceInstance***)_It;
    }

    internal static std.random_access_iterator_tag* dsx(
      std.random_access_iterator_tag* a,
      DeviceInstance*** b,
      DeviceInstance*** c)
    {
      return a;
    }

    internal static std._Scalar_ptr_iterator_tag dsy(
      DeviceInstance*** a,
      DeviceInstance*** b)
    {
      return default(std._Scalar_ptr_iterator_tag);
    }

    /// <summary>
    /// Copies forward and returns the end of the destination. memmove_s is used so that overlapping
    /// ranges still copy correctly.
    /// </summary>
    internal static DeviceInstance** dsz(
      DeviceInstance** _First,
      DeviceInstance** _Last,
      DeviceInstance** _Dest,
      std.random_access_iterator_tag __unnamed003,
      std._Scalar_ptr_iterator_tag __unnamed004,
      std._Range_checked_iterator_tag __unnamed005)
    {
      // The element count is the byte distance divided by 4, e.g. 12 bytes gives 3 pointers. A
      // zero count skips the call.
      int count = (int)((nint)_Last - (nint)_First >> 2);
      DeviceInstance** end = (DeviceInstance**)((nint)_Dest + count * 4);
      if (count > 0)
        memmove_s((void*)_Dest, (uint)(count * 4), (void*)_First, (uint)(count * 4));
      return end;
    }

    internal static void drv(
      DeviceInstance** _First,
      DeviceInstance** _Last,
      std.ul* _Al,
      std._Scalar_ptr_iterator_tag __unnamed003)
    {
    }

    internal static void dta(
      DeviceInstance** _First,
      uint _Count,
      DeviceInstance** _Val,
      std.ul* __unnamed003,
      std._Scalar_ptr_iterator_tag __unnamed004,
      std._Range_checked_iterator_tag __unnamed005)
    {
      dtn(_First, _Count, _Val);
    }

    internal static std._Scalar_ptr_iterator_tag dtb(
      X52ProPage*** a,
      X52ProPage*** b)
    {
      return default(std._Scalar_ptr_iterator_tag);
    }

    internal static void dtc(
      X52ProPage** _First,
      uint _Count,
      X52ProPage** _Val,
      std.vi* __unnamed003,
      std._Scalar_ptr_iterator_tag __unnamed004,
      std._Range_checked_iterator_tag __unnamed005)
    {
      dto(_First, _Count, _Val);
    }

    internal static void dte(
      DeviceInstance** _First,
      DeviceInstance** _Last,
      DeviceInstance** _Val)
    {
      while (_First != _Last)
        *(int*)_First++ = *(int*)_Val;
    }

    internal static std._Undefined_move_tag dtf(DeviceInstance*** a)
    {
      return default(std._Undefined_move_tag);
    }

    internal static X52ProPage** dti(X52ProPage*** _It)
    {
      return *(X52ProPage***)_It;
    }

    internal static void dtj(
      X52ProPage** _First,
      X52ProPage** _Last,
      X52ProPage** _Val)
    {
      while (_First != _Last)
        *(int*)_First++ = *(int*)_Val;
    }

    internal static std.random_access_iterator_tag* dtk(
      std.random_access_iterator_tag* a,
      X52ProPage*** b,
      X52ProPage*** c)
    {
      return a;
    }

    internal static std._Undefined_move_tag dtl(X52ProPage*** a)
    {
      return default(std._Undefined_move_tag);
    }

    internal static void dsk(
      X52ProPage** _First,
      X52ProPage** _Last,
      std.vi* _Al,
      std._Scalar_ptr_iterator_tag __unnamed003)
    {
    }

    internal static DeviceInstance** dsw(
      DeviceInstance*** _It,
      std._Unchanged_checked_iterator_base_type_tag __unnamed001)
    {
      return *(DeviceInstance***)_It;
    }

    internal static DeviceInstance** dtp(
      DeviceInstance** _First,
      DeviceInstance** _Last,
      DeviceInstance** _Dest,
      std.ul* _Al,
      std._Undefined_move_tag __unnamed004,
      std._Range_checked_iterator_tag __unnamed005)
    {
      return dtx(_First, _Last, _Dest, _Al);
    }

    /// <summary>
    /// Backward copy: _Dest is the end of the target, and the returned start equals _Dest minus
    /// count elements. Because memmove handles overlap, this shifts elements right inside the same
    /// vector.
    /// </summary>
    internal static DeviceInstance** dtq(
      DeviceInstance** _First,
      DeviceInstance** _Last,
      DeviceInstance** _Dest,
      std.random_access_iterator_tag __unnamed003,
      std._Scalar_ptr_iterator_tag __unnamed004,
      std._Range_checked_iterator_tag __unnamed005)
    {
      int count = (int)((nint)_Last - (nint)_First >> 2);
      DeviceInstance** start = (DeviceInstance**)((nint)_Dest - count * 4);
      if (count > 0)
        memmove_s((void*)start, (uint)(count * 4), (void*)_First, (uint)(count * 4));
      return start;
    }

    internal static X52ProPage** dtr(
      X52ProPage** _First,
      X52ProPage** _Last,
      X52ProPage** _Dest,
      std.vi* _Al,
      std._Undefined_move_tag __unnamed004,
      std._Range_checked_iterator_tag __unnamed005)
    {
      return dty(_First, _Last, _Dest, _Al);
    }

    internal static X52ProPage** dti(
      X52ProPage*** _It,
      std._Unchanged_checked_iterator_base_type_tag __unnamed001)
    {
      return *(X52ProPage***)_It;
    }

    internal static X52ProPage** dts(
      X52ProPage** _First,
      X52ProPage** _Last,
      X52ProPage** _Dest,
      std.random_access_iterator_tag __unnamed003,
      std._Scalar_ptr_iterator_tag __unnamed004,
      std._Range_checked_iterator_tag __unnamed005)
    {
      int count = (int)((nint)_Last - (nint)_First >> 2);
      X52ProPage** start = (X52ProPage**)((nint)_Dest - count * 4);
      if (count > 0)
        memmove_s((void*)start, (uint)(count * 4), (void*)_First, (uint)(count * 4));
      return start;
    }

    internal static std.random_access_iterator_tag* dtt(
      std.random_access_iterator_tag* a,
      DeviceInstance*** b)
    {
      return a;
    }

    internal static std.random_access_iterator_tag* dtv(
      std.random_access_iterator_tag* a,
      X52ProPage*** b)
    {
      return a;
    }

    /// <summary>
    /// Writes _Val into _Count consecutive slots. The caller must provide room for _Count pointers.
    /// </summary>
    internal static void dtu(DeviceInstance** _First, uint _Count, DeviceInstance** _Val, std._Range_checked_iterator_tag __unnamed003)
    {
      while (_Count > 0U)
      {
        *(int*)_First++ = *(int*)_Val;
        --_Count;
      }
    }

    internal static void dtw(
      X52ProPage** _First,
      uint _Count,
      X52ProPage** _Val,
      std._Range_checked_iterator_tag __unnamed003)
    {
      while (_Count > 0U)
      {
        *(int*)_First++ = *(int*)_Val;
        --_Count;
      }
    }

    internal static DeviceInstance** dtz(
      DeviceInstance** _First,
      DeviceInstance** _Last,
      DeviceInstance** _Dest,
      std.ul* __unnamed003,
      std._Scalar_ptr_iterator_tag __unnamed004,
      std._Range_checked_iterator_tag __unnamed005)
    {
      uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
      DeviceInstance** end = (DeviceInstance**)((nint)_Dest + (int)(count * 4U));
      if (count > 0U)
        memmove_s((void*)_Dest, count * 4U, (void*)_First, count * 4U);
      return end;
    }

    internal static X52ProPage** dua(
      X52ProPage** _First,
      X52ProPage** _Last,
      X52ProPage** _Dest,
      std.vi* __unnamed003,
      std._Scalar_ptr_iterator_tag __unnamed004,
      std._Range_checked_iterator_tag __unnamed005)
    {
      uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
      X52ProPage** end = (X52ProPage**)((nint)_Dest + (int)(count * 4U));
      if (count > 0U)
        memmove_s((void*)_Dest, count * 4U, (void*)_First, count * 4U);
      return end;
    }

    internal static sbyte* strstr(sbyte* _Str, sbyte* _SubStr)
    {
      return Module1.eik(_Str, _SubStr);
    }

    /// <summary>
    /// Duplicates a string, returning null for null input. The copy is owned by the caller and
    /// released with duc.
    /// </summary>
    internal static sbyte* dub(sbyte* str)
    {
      return str != null ? Module1.strdup(str) : (sbyte*) 0;
    }

    internal static void duc(sbyte* str)
    {
      if (str == null)
        return;
      Module1.free((void*) str);
    }

    /// <summary>
    /// Counts occurrences of sub in str; each search starts one character past the last match.
    /// Returns 0 when there is no match.
    /// </summary>
    internal static int dud(sbyte* str, sbyte* sub)
    {
      int num = 0;
      while (true)
      {
        str = Module1.eik(str, sub);
        if (str != null)
        {
          ++num;
          ++str;
        }
        else
          break;
      }
      return num;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dug(sbyte* str)
    {
      return Module1.duf(str) != 0;
    }

    /// <summary>
    /// Case-insensitive search. Returns the byte offset of the first match in str, or -1 if there
    /// is none. Both inputs are copied, lowered and freed before return, so neither argument is
    /// modified.
    /// </summary>
    internal static int duh(sbyte* str, sbyte* search_for)
    {
      sbyte* lowerStr = Module1.dub(str);
      sbyte* lowerSearch = Module1.dub(search_for);
      sbyte* strEnd = lowerStr;
      while ((int)*strEnd != 0)
        ++strEnd;
      int strLength = (int)(strEnd - lowerStr);
      int i = 0;
      while (i < strLength)
      {
        // Lowering goes character by character from the original into the copy. Lengths are equal,
        // so the copy's terminator stays in place.
        lowerStr[i] = (sbyte)Module1.tolower(*(sbyte*)((nint)str + i));
        ++i;
      }
      sbyte* searchEnd = search_for;
      while ((int)*searchEnd != 0)
        ++searchEnd;
      int searchLength = (int)(searchEnd - search_for);
      int j = 0;
      while (j < searchLength)
      {
        lowerSearch[j] = (sbyte)Module1.tolower(*(sbyte*)((nint)search_for + j));
        ++j;
      }
      sbyte* found = Module1.eik(lowerStr, lowerSearch);
      int position = -1;
      if (found != null)
        position = (int)(found - lowerStr);
      Module1.duc(lowerStr);
      Module1.duc(lowerSearch);
      return position;
    }

    /// <summary>
    /// Strict-weak "less" for ordered containers. A null value sorts before every non-null string,
    /// and two nulls compare equal (false both ways).
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dui(CStr.Less* c, sbyte* a, sbyte* b)
    {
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
        // Comparison uses signed chars, so bytes 0x80 and above sort before ASCII characters.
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
        if (leftChar == 0)
          break;
        ++left;
        ++right;
      }
      return comparison < 0;
    }

    /// <summary>
    /// Maps each character of str that appears in find to the character at the same index in
    /// replace, like tr. It does nothing unless both sets have the same length, and any null
    /// argument makes it a no-op. When a character occurs in find more than once, its first
    /// occurrence decides the mapping.
    /// </summary>
    internal static void dul(sbyte* str, sbyte* find, sbyte* replace)
    {
      if (str == null || find == null || replace == null)
        return;
      sbyte* findEnd = find;
      while ((int)*findEnd != 0)
        ++findEnd;
      uint findLength = (uint) (int)(findEnd - find);
      sbyte* replaceEnd = replace;
      while ((int)*replaceEnd != 0)
        ++replaceEnd;
      uint replaceLength = (uint) (int)(replaceEnd - replace);
      if (findLength != replaceLength)
        return;
      for (sbyte* current = str; *current != 0; ++current)
      {
        sbyte* found = Module1.eij(find, (int)*current);
        if (found != null)
          *current = replace[found - find];
      }
    }

    /// <summary>
    /// Returns an iterator at the list head. Word 20 is read before 'a' is null-checked, so a null
    /// list faults before the handler runs.
    /// </summary>
    internal static std.dr.du* dvc(std.dr* a, std.dr.du* b)
    {
      std.gq._Node* head = (std.gq._Node*)*(int*)((nint)a + 20);
      *(int*)b = 0;
      *(int*)((nint)b + 4) = (int)head;
      if (a == null)
        _invalid_parameter_noinfo();
      *(int*)b = *(int*)a;
      return b;
    }

    /// <summary>
    /// begin(): word 12 is the first element.
    /// </summary>
    internal static std.vz* dvf(std.vv* a, std.vz* b)
    {
      sbyte** _Ptr = (sbyte**)*(int*)((nint)a + 12);
      *(int*)b = 0;
      if (a == null || (uint)*(int*)((nint)a + 12) > (uint)_Ptr || !((uint)_Ptr <= (uint)*(int*)((nint)a + 16)))
        _invalid_parameter_noinfo();
      *(int*)b = *(int*)a;
      *(int*)((nint)b + 4) = (int)_Ptr;
      return b;
    }

    /// <summary>
    /// end(): word 16 is one past the last element.
    /// </summary>
    internal static std.vz* dvg(std.vv* a, std.vz* b)
    {
      sbyte** _Ptr = (sbyte**)*(int*)((nint)a + 16);
      *(int*)b = 0;
      if (a == null || (uint)*(int*)((nint)a + 12) > (uint)_Ptr || !((uint)_Ptr <= (uint)*(int*)((nint)a + 16)))
        _invalid_parameter_noinfo();
      *(int*)b = *(int*)a;
      *(int*)((nint)b + 4) = (int)_Ptr;
      return b;
    }

    internal static sbyte** dvh(std.vz* a)
    {
      return Module1.dwc((std.wa*)a);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dvj(std.wa* a, std.wa* _Right)
    {
      return !Module1.dwd(a, _Right);
    }

    internal static std.vw.vy* dvm(std.vw* a, std.vw.vy* b)
    {
      std.we._Node* head = (std.we._Node*)*(int*)((nint)a + 20);
      *(int*)b = 0;
      *(int*)((nint)b + 4) = (int)head;
      if (a == null)
        _invalid_parameter_noinfo();
      *(int*)b = *(int*)a;
      return b;
    }

    internal static sbyte** dvn(std.vw.vy* a)
    {
      return Module1.dwh((std.vw.vx*)a);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dvp(std.vw.vx* a, std.vw.vx* _Right)
    {
      return !Module1.dwi(a, _Right);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dvr(std.dr.ds* a, std.dr.ds* _Right)
    {
      return !Module1.dwj(a, _Right);
    }

    internal static std.dr.ds* dvc(std.dr* a, std.dr.ds* b)
    {
      std.gq._Node* head = (std.gq._Node*)*(int*)((nint)a + 20);
      *(int*)b = 0;
      *(int*)((nint)b + 4) = (int)head;
      if (a == null)
        _invalid_parameter_noinfo();
      *(int*)b = *(int*)a;
      return b;
    }

    /// <summary>
    /// Releases the storage and zeroes the first, last and capacity-end words, so the vector is
    /// empty and can be destroyed or reused.
    /// </summary>
    internal static void dvz(std.vv* a)
    {
      if (*(int*)((nint)a + 12) != 0)
        delete((void*)*(int*)((nint)a + 12));
      *(int*)((nint)a + 12) = 0;
      *(int*)((nint)a + 16) = 0;
      *(int*)((nint)a + 20) = 0;
    }

    internal static std.vz* dwb(std.vz* a, sbyte** _Ptr, std._Container_base_aux* _Pvector)
    {
      *(int*)a = 0;
      if (_Pvector == null || (uint)*(int*)((nint)_Pvector + 12) > (uint)_Ptr || !((uint)_Ptr <= (uint)*(int*)((nint)_Pvector + 16)))
        _invalid_parameter_noinfo();
      *(int*)a = *(int*)_Pvector;
      *(int*)((nint)a + 4) = (int)_Ptr;
      return a;
    }

    internal static std.vz* dvi(std.vz* a)
    {
      Module1.dwr((std.wa*)a);
      return a;
    }

    /// <summary>
    /// Equality of two iterators. Comparing iterators from different containers, or an unbound one,
    /// goes to the invalid-parameter handler.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dwd(std.wa* a, std.wa* _Right)
    {
      if (( ((byte)((*(uint*)a != 0) ? byte.MaxValue : 0)) == 0 || *(int*)a != *(int*)_Right ))
        _invalid_parameter_noinfo();
      return *(int*)((nint)a + 4) == *(int*)((nint)_Right + 4);
    }

    internal static std.we._Node** dwe(std.we._Node* _Pnode)
    {
      return (std.we._Node**)_Pnode;
    }

    /// <summary>
    /// Clears all nodes first, then frees the head sentinel at word 20 and nulls it. After this the
    /// list must not be used until it is rebuilt.
    /// </summary>
    internal static void dwf(std.vw* a)
    {
      Module1.dwu(a);
      delete((void*)*(int*)((nint)a + 20));
      *(int*)((nint)a + 20) = 0;
    }

    internal static std.vw.vy* dwg(std.vw.vy* a, std.we._Node* _Pnode, std.vw* _Plist)
    {
      *(int*)a = 0;
      *(int*)((nint)a + 4) = (int)_Pnode;
      if (_Plist == null)
        _invalid_parameter_noinfo();
      *(int*)a = *(int*)_Plist;
      return a;
    }

    internal static std.vw.vy* dvo(std.vw.vy* a)
    {
      Module1.dwy((std.vw.vx*)a);
      return a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dwi(std.vw.vx* a, std.vw.vx* _Right)
    {
      if (( ((byte)((*(uint*)a != 0) ? byte.MaxValue : 0)) == 0 || *(int*)a != *(int*)_Right ))
        _invalid_parameter_noinfo();
      return *(int*)((nint)a + 4) == *(int*)((nint)_Right + 4);
    }

    internal static std.dr.du* dvq(std.dr.du* a)
    {
      Module1.cef((std.dr.ds*)a);
      return a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dwj(std.dr.ds* a, std.dr.ds* _Right)
    {
      if (( ((byte)((*(uint*)a != 0) ? byte.MaxValue : 0)) == 0 || *(int*)a != *(int*)_Right ))
        _invalid_parameter_noinfo();
      return *(int*)((nint)a + 4) == *(int*)((nint)_Right + 4);
    }

    internal static std.gq._Node* dwm(std.jn* a, uint _Count)
    {
      return dxi(_Count, 0);
    }
  }
