// Stands in for the MSVC C runtime and the C++/CLI support library that the program's native
// code calls: the heap behind new/delete, the C string and memory functions, the exit lists and
// the module's start-up and unload steps. It runs under Mono on 64-bit Linux, where the native
// code still keeps pointers in 32-bit ints, so the heap hands out memory below 2 GB only.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

internal unsafe partial class Module1
{
	// Start-up and unload state, read and set by the steps in Module1.Runtime.cs.
	internal static uint __native_dllmain_reason = uint.MaxValue;
	internal static uint __native_vcclrit_reason = uint.MaxValue;
	internal static __enative_startup_state __native_startup_state;
	internal static bool initializedPerProcess;
	internal static bool initializedNative;
	internal static bool initializedNativeFromCctor;
	internal static bool entered;
	internal static bool staticDomainUnloaded;
	internal static int useCount;
	internal static int isUninitialized;
	internal static int domainInitialized;
	internal static int initFlag;
	internal static void* initToken;
	internal static std._Fac_node* facetListHead;
	internal static CrtImplementationDetails.Progress.State staticDomainInitStatus;
	internal static CrtImplementationDetails.Progress.State dynamicDomainInitStatus;
	internal static CrtImplementationDetails.Progress.State staticDomainLoadErrorStatus;
	internal static CrtImplementationDetails.Progress.State dynamicDomainLoadErrorStatus;

	// The exit lists: the module's (run by _exit_callback) and the app domain's (run by
	// _app_exit_callback), each an array of function pointers (delegate*<void>) from begin to
	// end, room for size. Typed void* and walked as void**: Mono 6.8 aborts ("should not be
	// reached at metadata.c") on any field, local or parameter of type delegate*<void>*, and
	// Module1.Runtime.cs's (delegate*<void>*) values convert to void* as they are.
	internal static void* __onexitbegin_m;
	internal static void* __onexitend_m;
	internal static void* __onexitbegin_app_domain;
	internal static void* __onexitend_app_domain;
	internal static uint __exit_list_size_m;
	internal static uint __exit_list_size_app_domain;

	// ---- The heap ----
	// Regions mapped below 2 GB; a block is a power of two bytes: an 8-byte header (its size
	// class and a mark), then the memory handed out. Freed blocks go on a list for their class
	// and are handed out again before new memory is taken.
	const int PROT_READ = 1, PROT_WRITE = 2;
	const int MAP_PRIVATE = 0x2, MAP_ANONYMOUS = 0x20, MAP_NORESERVE = 0x4000, MAP_FIXED_NOREPLACE = 0x100000;
	const long HeapRegionSize = 0x10000000;
	const long HeapLimit = 0x80000000;
	const int HeapBlockMark = 0x4B4C4221;
	const int HeapClasses = 29;
	static readonly object heapLock = new object();
	static byte*[] heapFreeLists = new byte*[HeapClasses];
	static byte* heapNext;
	static byte* heapEnd;
	static long heapNextHint = HeapRegionSize;

	[DllImport("libc", SetLastError = true)]
	static extern IntPtr mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);

	[DllImport("libc", SetLastError = true)]
	static extern int munmap(IntPtr addr, UIntPtr length);

	// Maps a new region of at least size bytes that ends below 2 GB, trying one hint address
	// after another.
	static void MapLowRegion(long size)
	{
		size = Math.Max(size, HeapRegionSize);
		for (long hint = heapNextHint; hint + size <= HeapLimit; hint += HeapRegionSize)
		{
			IntPtr p = mmap(new IntPtr(hint), new UIntPtr((ulong)size), PROT_READ | PROT_WRITE,
				MAP_PRIVATE | MAP_ANONYMOUS | MAP_NORESERVE | MAP_FIXED_NOREPLACE, -1, IntPtr.Zero);
			long at = p.ToInt64();
			if (at == -1)
			{
				continue;
			}
			if (at >= 0x10000 && at + size <= HeapLimit)
			{
				heapNext = (byte*)p;
				heapEnd = heapNext + size;
				heapNextHint = at + size;
				return;
			}
			// An older kernel takes the hint as a hint only; memory above 2 GB is of no use.
			munmap(p, new UIntPtr((ulong)size));
		}
		throw new OutOfMemoryException("no address space left below 2 GB");
	}

	// operator new: zeroed memory, 8-byte aligned, below 2 GB. new(0) gives a block too.
	internal static void* @new(uint size)
	{
		int k = 4;
		while (k < HeapClasses && (1L << k) < (long)size + 8)
		{
			k++;
		}
		if (k == HeapClasses)
		{
			throw new OutOfMemoryException("new of " + size + " bytes");
		}
		long blockSize = 1L << k;
		byte* block;
		lock (heapLock)
		{
			block = heapFreeLists[k];
			if (block != null)
			{
				heapFreeLists[k] = *(byte**)(block + 8);
			}
			else
			{
				if (heapEnd - heapNext < blockSize)
				{
					MapLowRegion(blockSize);
				}
				block = heapNext;
				heapNext += blockSize;
			}
			*(int*)block = k;
			*(int*)(block + 4) = HeapBlockMark;
		}
		// Fresh memory from mmap is zero; a reused block is cleared.
		for (long* p = (long*)(block + 8); p < (long*)(block + blockSize); p++)
		{
			*p = 0;
		}
		return block + 8;
	}

	// operator delete: the block goes back on its free list. delete(null) does nothing.
	internal static void delete(void* _Ptr)
	{
		if (_Ptr == null)
		{
			return;
		}
		byte* block = (byte*)_Ptr - 8;
		lock (heapLock)
		{
			if (*(int*)(block + 4) != HeapBlockMark)
			{
				throw new InvalidOperationException("delete of memory that new did not hand out, or already deleted");
			}
			*(int*)(block + 4) = 0;
			*(byte**)(block + 8) = heapFreeLists[*(int*)block];
			heapFreeLists[*(int*)block] = block;
		}
	}

	// ---- C runtime ----
	internal static int memmove_s(void* _Dst, uint _DstSize, void* _Src, uint _Count)
	{
		const int EINVAL = 22, ERANGE = 34;
		if (_Count == 0)
		{
			return 0;
		}
		if (_Dst == null || _Src == null)
		{
			return EINVAL;
		}
		if (_Count > _DstSize)
		{
			return ERANGE;
		}
		// The ranges may overlap: copy from the end when the destination lies after the source.
		byte* d = (byte*)_Dst;
		byte* s = (byte*)_Src;
		if (d < s)
		{
			for (uint i = 0; i < _Count; i++)
			{
				d[i] = s[i];
			}
		}
		else if (d > s)
		{
			for (uint i = _Count; i > 0; i--)
			{
				d[i - 1] = s[i - 1];
			}
		}
		return 0;
	}

	// The checked standard library calls this for a bad iterator or index.
	internal static void _invalid_parameter_noinfo()
	{
		throw new InvalidOperationException("invalid parameter");
	}

	// The copy comes from new, so free (delete) releases it and it sits below 2 GB like the
	// rest of the native data.
	internal static sbyte* strdup(sbyte* _Src)
	{
		if (_Src == null)
		{
			return null;
		}
		uint n = 0;
		while (_Src[n] != 0)
		{
			n++;
		}
		sbyte* copy = (sbyte*)@new(n + 1);
		for (uint i = 0; i < n; i++)
		{
			copy[i] = _Src[i];
		}
		return copy;
	}

	internal static void free(void* _Ptr)
	{
		delete(_Ptr);
	}

	internal static int tolower(int c)
	{
		return (c >= 'A' && c <= 'Z') ? c + ('a' - 'A') : c;
	}

	internal static double ceil(double x)
	{
		return Math.Ceiling(x);
	}

	internal static void abort()
	{
		Environment.FailFast("abort() was called");
	}

	// Now, in seconds and microseconds since the Unix epoch. The time zone is not used.
	internal static int gettimeofday(timeval* tv, int tz)
	{
		if (tv != null)
		{
			long us = (DateTime.UtcNow.Ticks - 621355968000000000L) / 10;
			tv->tv_sec = (int)(us / 1000000);
			tv->tv_usec = (int)(us % 1000000);
		}
		return 0;
	}

	// No pointer encoding here: the pointer is kept as it is.
	internal static void* _encode_pointer(void* ptr)
	{
		return ptr;
	}

	internal static void _cexit()
	{
		_app_exit_callback();
		_exit_callback();
	}

	// Appends fn to the app domain's exit list, setting the list up on first use and doubling it
	// when full. 0 on success.
	internal static int _atexit_m_appdomain(delegate*<void> fn)
	{
		if (__onexitbegin_app_domain == null)
		{
			// As _initatexit_app_domain, but with room for 32 pointers of this runtime's size.
			if (!__alloc_global_lock())
			{
				return -1;
			}
			__onexitbegin_app_domain = (void*)Marshal.AllocHGlobal(32 * sizeof(void*));
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32U;
		}
		bool locked = __global_lock();
		try
		{
			uint count = (uint)((void**)__onexitend_app_domain - (void**)__onexitbegin_app_domain);
			if (count >= __exit_list_size_app_domain)
			{
				uint size = __exit_list_size_app_domain * 2;
				__onexitbegin_app_domain = (void*)Marshal.ReAllocHGlobal(
					(IntPtr)__onexitbegin_app_domain, (IntPtr)(size * sizeof(void*)));
				__onexitend_app_domain = (void**)__onexitbegin_app_domain + count;
				__exit_list_size_app_domain = size;
			}
			*(void**)__onexitend_app_domain = fn;
			__onexitend_app_domain = (void**)__onexitend_app_domain + 1;
		}
		finally
		{
			if (locked)
			{
				__global_unlock();
			}
		}
		return 0;
	}

	internal static void _app_exit_callback()
	{
		RunExitList(ref __onexitbegin_app_domain, ref __onexitend_app_domain, ref __exit_list_size_app_domain);
	}

	internal static void _exit_callback()
	{
		RunExitList(ref __onexitbegin_m, ref __onexitend_m, ref __exit_list_size_m);
	}

	// Takes the list out (so a second run finds it empty), runs it last-in first-out, frees it
	// and gives up the use of the lock object that setting it up took (__alloc_global_lock).
	static void RunExitList(ref void* begin, ref void* end, ref uint size)
	{
		bool locked = __global_lock();
		void** first = (void**)begin;
		void** last = (void**)end;
		begin = null;
		end = null;
		size = 0;
		if (locked)
		{
			__global_unlock();
		}
		if (first == null)
		{
			return;
		}
		try
		{
			while (last > first)
			{
				last--;
				if (*last != null)
				{
					((delegate*<void>)*last)();
				}
			}
		}
		finally
		{
			Marshal.FreeHGlobal((IntPtr)first);
			if (initFlag > 0)
			{
				__dealloc_global_lock();
			}
		}
	}

	// ---- C++/CLI support ----
	// Per-process start-up still to do.
	internal static bool DefaultDomainHasPerProcess()
	{
		return !initializedPerProcess;
	}

	// Native start-up still to do.
	internal static bool DefaultDomainHasNative()
	{
		return !initializedNative && __native_startup_state == __enative_startup_state.__uninitialized;
	}

	// Native start-up, done in the default app domain: the module's exit list.
	// _UninitializeDefaultDomain undoes it.
	internal static void DefaultDomainInitialize()
	{
		if (!DefaultDomainHasNative())
		{
			return;
		}
		__native_startup_state = __enative_startup_state.__initializing;
		if (_initatexit_m() == 0)
		{
			__native_startup_state = __enative_startup_state.__uninitialized;
			throw new InvalidOperationException("the module's exit list could not be set up");
		}
		__native_startup_state = __enative_startup_state.__initialized;
		initializedNative = true;
		initializedNativeFromCctor = true;
	}

	// The start-up stages LanguageSupportInitialize runs; each names itself through
	// StringRootAssign first, so a failure is reported with the stage it happened in.
	internal static void LanguageSupportInitializeCore(CrtImplementationDetails.LanguageSupport* pLS)
	{
		entered = true;
		if (DefaultDomainNeedsInitialization())
		{
			InitializeDefaultAppDomain(pLS);
		}
		StringRootAssign((StringRoot*)pLS, "The C++ module failed to load during process initialization.\n");
		if (DefaultDomainHasPerProcess())
		{
			staticDomainInitStatus = CrtImplementationDetails.Progress.State.Started;
			initializedPerProcess = true;
			staticDomainInitStatus = CrtImplementationDetails.Progress.State.Finished;
		}
		StringRootAssign((StringRoot*)pLS, "The C++ module failed to load during appdomain initialization.\n");
		dynamicDomainInitStatus = CrtImplementationDetails.Progress.State.Started;
		staticDomainUnloaded = false;
		domainInitialized = 1;
		dynamicDomainInitStatus = CrtImplementationDetails.Progress.State.Finished;
		InitializeUninitializer(pLS);
	}

	// The last release (the use count reached zero): module clean-up, and the domain marked
	// unloaded.
	internal static void UninitializeDefaultDomain()
	{
		if (initializedPerProcess || initializedNative)
		{
			_UninitializeDefaultDomain(null);
		}
		ResetDomainInitialized();
		ResetDynamicDomainInitStatus();
		ResetStaticDomainInitStatus();
		staticDomainUnloaded = true;
	}

	// The lock object behind initToken, held through a GCHandle.
	internal static void AtExitLockSet(object value)
	{
		initToken = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
	}

	internal static object AtExitLockGet()
	{
		return initToken != null ? GCHandle.FromIntPtr(new IntPtr(initToken)).Target : null;
	}

	internal static void AtExitLockDestruct()
	{
		if (initToken != null)
		{
			GCHandle.FromIntPtr(new IntPtr(initToken)).Free();
			initToken = null;
		}
	}

	// The module failed to load.
	internal static void ThrowModuleLoadException(string message, Exception inner)
	{
		if (staticDomainInitStatus != CrtImplementationDetails.Progress.State.Finished)
		{
			staticDomainLoadErrorStatus = CrtImplementationDetails.Progress.State.Finished;
		}
		dynamicDomainLoadErrorStatus = CrtImplementationDetails.Progress.State.Finished;
		throw new InvalidOperationException(message, inner);
	}

	// Clean-up after a failure failed too: both exceptions are carried (either may be null).
	internal static void ThrowNestedModuleLoadException(Exception outer, Exception inner)
	{
		List<Exception> both = new List<Exception>();
		if (outer != null)
		{
			both.Add(outer);
		}
		if (inner != null)
		{
			both.Add(inner);
		}
		throw new AggregateException("The C++ module failed to unload after failing to load.", both);
	}

	internal static void RegisterModuleUninitializer(EventHandler handler)
	{
		AppDomain.CurrentDomain.DomainUnload += handler;
		AppDomain.CurrentDomain.ProcessExit += handler;
	}

	// The runtime's locks, one a kind (0 the locale's, as _Fac_tidy_m takes it).
	static readonly object[] runtimeLocks = { new object(), new object(), new object(), new object() };

	internal static void _Lockit_ctor(int kind)
	{
		Monitor.Enter(runtimeLocks[kind]);
	}

	internal static void _Lockit_dtor(int kind)
	{
		Monitor.Exit(runtimeLocks[kind]);
	}

	// Tears down a facet node: the facet at +4 is released and the slot cleared.
	internal static void FacNodeDestroy(std._Fac_node* node)
	{
		int facet = *(int*)((byte*)node + 4);
		if (facet != 0)
		{
			delete((void*)facet);
			*(int*)((byte*)node + 4) = 0;
		}
	}
}
