/*
 * Supplies the module's runtime support: flags that report how far module loading has got,
 * use-counted set-up and tear-down of the app domain, a GC handle that holds the current
 * load-failure message, a shared lock object for the at-exit lists, a list of locale facets
 * cleared at module exit, a timer built on gettimeofday, and helpers that read native containers
 * at fixed byte offsets. LanguageSupportInitialize raises useCount, and LanguageSupportCleanup or
 * DomainUnload lowers it; whichever release brings it to zero runs UninitializeDefaultDomain.
 * StringRootInit must run before StringRootAssign or StringRootGet, and StringRootFree ends the
 * handle. The container helpers cast pointers to int, so pointers and counts are 4-byte slots at
 * offsets such as 12, 16, 24 and 28.
 */
using Microsoft.VisualC;
using std;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;
using F4SharedMem;

partial class Module1
{
	/// <summary>
	/// uint.MaxValue in __native_dllmain_reason means no reason is recorded; any other value counts
	/// as being inside DllMain.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsInDllMain()
	{
		return __native_dllmain_reason != uint.MaxValue;
	}

	/// <summary>
	/// Reason 1 is process attach here, and IsInProcessDetach below checks for reason 0, process
	/// detach.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsInProcessAttach()
	{
		return __native_dllmain_reason == 1U;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsInProcessDetach()
	{
		return __native_dllmain_reason == 0U;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsInVcclrit()
	{
		return __native_vcclrit_reason != uint.MaxValue;
	}

	/// <summary>
	/// True when no DllMain reason is recorded, when a vcclrit reason is recorded, or when the
	/// DllMain reason is neither attach (1) nor detach (0). For example, reason 2 gives true, while
	/// reason 1 with no vcclrit reason gives false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsSafeForManagedCode()
	{
		return __native_dllmain_reason == uint.MaxValue ||
			__native_vcclrit_reason != uint.MaxValue ||
			(__native_dllmain_reason != 1U && __native_dllmain_reason != 0U);
	}

	/// <summary>
	/// Does no work and returns 0; it takes the same cookie argument as _UninitializeDefaultDomain.
	/// </summary>
	internal unsafe static int DefaultDomainDoNothing(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	/// <summary>
	/// Initialization is still needed when per-process set-up exists but has not run, or when
	/// native set-up exists but has not run and __native_startup_state is still uninitialized.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool DefaultDomainNeedsInitialization()
	{
		return DefaultDomainHasPerProcess() && !initializedPerProcess ||
			DefaultDomainHasNative() && !initializedNative && __native_startup_state == __enative_startup_state.__uninitialized;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool DefaultDomainNeedsUninitialization()
	{
		return entered;
	}

	/// <summary>
	/// Each Reset method below puts one piece of domain state back to its starting value: zero,
	/// false or NotStarted.
	/// </summary>
	internal static void ResetDomainInitialized()
	{
		domainInitialized = 0;
	}

	internal static void ResetIsUninitialized()
	{
		isUninitialized = 0;
	}

	internal static void ResetStaticDomainUnloaded()
	{
		staticDomainUnloaded = false;
	}

	internal static void ResetDynamicDomainInitStatus()
	{
		dynamicDomainInitStatus = CrtImplementationDetails.Progress.State.NotStarted;
	}

	internal static void ResetStaticDomainInitStatus()
	{
		staticDomainInitStatus = CrtImplementationDetails.Progress.State.NotStarted;
	}

	internal static void ResetDynamicDomainLoadErrorStatus()
	{
		dynamicDomainLoadErrorStatus = CrtImplementationDetails.Progress.State.NotStarted;
	}

	internal static void ResetStaticDomainLoadErrorStatus()
	{
		staticDomainLoadErrorStatus = CrtImplementationDetails.Progress.State.NotStarted;
	}

	/// <summary>
	/// The message is stored before DefaultDomainInitialize runs, so if that call throws, a later
	/// StringRootGet reports this stage.
	/// </summary>
	unsafe internal static void InitializeDefaultAppDomain(CrtImplementationDetails.LanguageSupport* pLS)
	{
		StringRootAssign((StringRoot*)pLS, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		DefaultDomainInitialize();
	}

	[DebuggerStepThrough]
	unsafe internal static void InitializeUninitializer(CrtImplementationDetails.LanguageSupport* pLS)
	{
		// The same pattern applies here: the message is set first, then DomainUnload is registered
		// as the unload handler.
		StringRootAssign((StringRoot*)pLS, "The C++ module failed to load during registration for the unload events.\n");
		RegisterModuleUninitializer(new EventHandler(DomainUnload));
	}

	unsafe internal static void UninitializeAppDomain()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// Runs the exit callbacks and clears the per-process flag. The native runtime is shut down
	/// with _cexit only when the class constructor started it; in that case the startup state
	/// returns to uninitialized, so DefaultDomainNeedsInitialization reports that native set-up is
	/// needed again. Returns 0.
	/// </summary>
	unsafe internal static int _UninitializeDefaultDomain(void* cookie)
	{
		_exit_callback();
		initializedPerProcess = false;
		if (initializedNativeFromCctor)
		{
			_cexit();
			__native_startup_state = __enative_startup_state.__uninitialized;
			initializedNativeFromCctor = false;
		}
		initializedNative = false;
		return 0;
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success), PrePrepareMethod]
	internal static void DomainUnload(object source, EventArgs arguments)
	{
		// Acts at most once. The domain must be initialized, and Interlocked.Exchange lets only
		// the caller that finds isUninitialized at 0 through; later callers see 1 and do nothing.
		if (domainInitialized != 0 &&
			Interlocked.Exchange(ref isUninitialized, 1) == 0)
		{
			// Only the caller that brings useCount to zero runs UninitializeDefaultDomain; earlier
			// releases just run the exit callbacks.
			bool succeeded = Interlocked.Decrement(ref useCount) == 0;
			_app_exit_callback();
			if (succeeded)
			{
				UninitializeDefaultDomain();
			}
		}
	}

	/// <summary>
	/// Any exception from the teardown is wrapped together with the outer exception by
	/// ThrowNestedModuleLoadException. The bare catch covers throws that are not Exception objects
	/// and passes null as the inner exception.
	/// </summary>
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	unsafe internal static void LanguageSupportCleanup(CrtImplementationDetails.LanguageSupport* pLS, Exception outerFilterException)
	{
		try
		{
			// Same last-release rule as DomainUnload: UninitializeDefaultDomain runs only when this
			// decrement reaches zero.
			bool releaseSucceeded = Interlocked.Decrement(ref useCount) == 0;
			UninitializeAppDomain();
			if (releaseSucceeded)
			{
				UninitializeDefaultDomain();
			}
		}
		catch (Exception ex)
		{
			ThrowNestedModuleLoadException(outerFilterException, ex);
		}
		catch
		{
			Exception ex = null;
			ThrowNestedModuleLoadException(outerFilterException, ex);
		}
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	unsafe internal static void LanguageSupportInitialize(CrtImplementationDetails.LanguageSupport* pLS)
	{
		// This records whether useCount was raised, so the catch blocks undo only an increment
		// that really happened.
		bool initIncremented = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			StringRootAssign((StringRoot*)pLS, "The C++ module failed to load.\n");
			// The increment runs in the finally block of an empty try inside a constrained region.
			// Because a finally block is not cut short by a thread abort, useCount and
			// initIncremented always change together.
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{}
			finally
			{
				Interlocked.Increment(ref useCount);
				initIncremented = true;
			}
			LanguageSupportInitializeCore(pLS);
		}
		catch (Exception ex)
		{
			// Only undo the use count if it was actually taken; otherwise LanguageSupportCleanup
			// would decrement a count this call never raised.
			if (initIncremented)
			{
				LanguageSupportCleanup(pLS, ex);
			}
			// The message reported is whichever text StringRootAssign stored last, which tells the
			// stage that failed.
			ThrowModuleLoadException(StringRootGet((StringRoot*)pLS), ex);
		}
		catch
		{
			Exception ex = null;
			if (initIncremented)
			{
				LanguageSupportCleanup(pLS, ex);
			}
			ThrowModuleLoadException(StringRootGet((StringRoot*)pLS), ex);
		}
	}

	unsafe internal static CrtImplementationDetails.LanguageSupport* LanguageSupportInit(CrtImplementationDetails.LanguageSupport* pLS)
	{
		// The LanguageSupport block is treated as a StringRoot, so its first pointer-sized slot
		// holds the message handle.
		StringRootInit((StringRoot*)pLS);
		return pLS;
	}

	unsafe internal static void LanguageSupportDestroy(CrtImplementationDetails.LanguageSupport* pLS)
	{
		StringRootFree((StringRoot*)pLS);
	}

	[DebuggerStepThrough]
	unsafe internal static StringRoot* StringRootInit(StringRoot* pLS)
	{
		// The handle starts empty; StringRootAssign later stores the current failure message in it
		// and StringRootGet reads it back for the error report, so StringRootInit must run before
		// either.
		GCHandle gchandle = GCHandle.Alloc(null);
		*(void**)pLS = ((IntPtr)gchandle).ToPointer();
		return pLS;
	}

	[DebuggerStepThrough]
	unsafe internal static void StringRootFree(StringRoot* pLS)
	{
		GCHandle gchandle = (GCHandle)(new IntPtr(*(void**)pLS));
		// The handle is freed, then the slot is cleared so a later StringRootFree or StringRootGet
		// cannot reuse a dead handle.
		gchandle.Free();
		*(void**)pLS = null;
	}

	/// <summary>
	/// Only the handle's target changes while the handle stays the same, so each call overwrites
	/// the previous message.
	/// </summary>
	[DebuggerStepThrough]
	unsafe internal static StringRoot* StringRootAssign(StringRoot* pLS, String value)
	{
		GCHandle gchandle = (GCHandle)(new IntPtr(*(void**)pLS));
		gchandle.Target = value;
		return pLS;
	}

	/// <summary>
	/// Returns null if nothing was assigned after StringRootInit, because the handle starts with a
	/// null target.
	/// </summary>
	unsafe internal static String StringRootGet(StringRoot* pLS)
	{
		GCHandle gchandle = (GCHandle)(new IntPtr(*(void**)pLS));
		return (String)(gchandle.Target);
	}

	[SpecialName]
	unsafe internal static std._Container_base_aux* ContainerBaseAuxAssign(
		std._Container_base_aux* _Left, 
		std._Container_base_aux* _Right)
	{
		return _Left;
	}

	unsafe internal static sbyte* LogicErrorWhat(std.logic_error* error)
	{
		// The message text is kept in the string member 12 bytes into the error object;
		// RuntimeErrorWhat reads the same offset.
		return GetStringCStr((std.basic_string*)((byte*)error + 12));
	}

	unsafe internal static sbyte* RuntimeErrorWhat(std.runtime_error* error)
	{
		return GetStringCStr((std.basic_string*)((byte*)error + 12));
	}

	/// <summary>
	/// Registers pf on the app-domain exit list. A nonzero result from _atexit_m_appdomain is
	/// treated as fatal and aborts the process.
	/// </summary>
	unsafe internal static void _AtModuleExit_m(delegate*<void> pf)
	{
		if (_atexit_m_appdomain(pf) != 0)
		{
			abort();
		}
	}

	/// <summary>
	/// Fills an existing node in place: the next pointer goes at offset 0 and the facet pointer at
	/// offset 4.
	/// </summary>
	unsafe internal static std._Fac_node* FacNodeInit(
		std._Fac_node* _Pnode, 
		std._Fac_node* _Nextarg, 
		std.locale.facet* _Facptrarg)
	{
		*(std._Fac_node**)_Pnode = _Nextarg;
		*(std.locale.facet**)((byte*)_Pnode + 4) = _Facptrarg;
		return _Pnode;
	}

	/// <summary>
	/// Walks facetListHead under the lock taken by _Lockit_ctor. The head is unlinked before its
	/// node is destroyed, so facetListHead never points at a freed node.
	/// </summary>
	unsafe internal static void _Fac_tidy_m()
	{
		std._Fac_node* p;
		int errcode = 0;
		bool locked = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			RuntimeHelpers.PrepareConstrainedRegions();
			// The lock is taken in the finally block of an empty try, so locked is true exactly
			// when the lock is held, and the outer finally releases the lock only in that case.
			try
			{}
			finally
			{
				_Lockit_ctor(errcode);
				locked = true;
			}
			while (facetListHead != null)
			{
				p = facetListHead;
				facetListHead = *(std._Fac_node**)facetListHead;
				// Passing 1 makes FacNodeDeletingDestroy free the node as well as tear it down.
				FacNodeDeletingDestroy(p, 1U);
			}
		}
		finally
		{
			if (locked)
			{
				_Lockit_dtor(errcode);
			}
		}
	}

	/// <summary>
	/// FacNodeDestroy always runs first. The same pointer is returned even after the node has been
	/// freed, so callers must not dereference it when bit 0 was set.
	/// </summary>
	unsafe internal static void* FacNodeDeletingDestroy(std._Fac_node* node, uint flags)
	{
		FacNodeDestroy(node);
		// Bit 0 of flags selects freeing the memory; without it the node is only torn down and
		// stays allocated.
		if ((flags & 1) != 0)
		{
			delete(node);
		}
		return node;
	}

	unsafe internal static void _Facet_Register_m(std.locale.facet* _Facptr)
	{
		// Only the first registration, made while the list is empty, schedules _Fac_tidy_m for
		// module exit. New nodes are pushed onto the head of the list.
		if (facetListHead == null)
		{
			_AtModuleExit_m(&_Fac_tidy_m);
		}
		// 8 bytes hold two 4-byte pointers: the next node at offset 0 and the facet at offset 4,
		// the layout FacNodeInit and the tidy loop also use.
		std._Fac_node* _newnode = (std._Fac_node*)@new(8U);
		// Both paths set succeeded, so the finally block frees the new block only when an
		// exception leaves the try.
		bool succeeded = false;
		std._Fac_node* _Pnode;
		try
		{
			if (_newnode != null)
			{
				*(std._Fac_node**)_newnode = facetListHead;
				*(std.locale.facet**)((byte*)_newnode + 4) = _Facptr;
				_Pnode = _newnode;
				succeeded = true;
			}
			else
			{
				_Pnode = null;
				succeeded = true;
			}
		}
		finally
		{
			if (!succeeded)
			{
				delete(_newnode);
			}
		}
		facetListHead = _Pnode;
	}

	[SpecialName]
	unsafe internal static std.RawHandle* RawHandleAssign(std.RawHandle* _Left, std.RawHandle* _Right)
	{
		return _Left;
	}

	/// <summary>
	/// initToken holds a GCHandle as a raw pointer. The handle is rebuilt from it and returned
	/// boxed, or null is returned when no handle is stored.
	/// </summary>
	[DebuggerStepThrough]
	unsafe internal static ValueType AtExitLockHandle()
	{
		if (initToken != null)
		{
			return GCHandle.FromIntPtr(new IntPtr(initToken));
		}
		else
		{
			return null;
		}
	}

	[DebuggerStepThrough]
	unsafe internal static void AtExitLockConstruct(object value)
	{
		// initToken is cleared before AtExitLockSet, so the set starts from no stored handle.
		initToken = null;
		AtExitLockSet(value);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	[DebuggerStepThrough]
	internal static bool AtExitLockIsInitialized()
	{
		return AtExitLockGet() != null;
	}

	[DebuggerStepThrough]
	unsafe internal static void AtExitLockAddRef()
	{
		// The lock object is created lazily. initFlag is reset to 0 here and then incremented, so
		// the first caller leaves it at 1. For example, two add-refs give 2; the first remove-ref
		// brings it to 1, and the second brings it to 0 and runs AtExitLockDestruct.
		if (!AtExitLockIsInitialized())
		{
			Object lockObject = new Object();
			initToken = null;
			AtExitLockSet(lockObject);
			initFlag = 0;
		}
		// initFlag counts users of the lock object; each __alloc_global_lock or AtExitLockAddRef
		// must be matched by one AtExitLockRemoveRef or __dealloc_global_lock.
		initFlag = initFlag + 1;
	}

	[DebuggerStepThrough]
	internal static void AtExitLockRemoveRef()
	{
		initFlag = initFlag - 1;
		// When the last user releases, AtExitLockDestruct runs; AtExitLockRemoveRef and
		// __dealloc_global_lock behave the same way.
		if (initFlag == 0)
		{
			AtExitLockDestruct();
		}
	}

	/// <summary>
	/// Unlike __global_lock, AtExitLockEnter and AtExitLockExit do not check that the lock object
	/// exists, and Monitor.Enter throws on a null object.
	/// </summary>
	[DebuggerStepThrough]
	internal static void AtExitLockEnter()
	{
		Monitor.Enter(AtExitLockGet());
	}

	[DebuggerStepThrough]
	internal static void AtExitLockExit()
	{
		Monitor.Exit(AtExitLockGet());
	}

	/// <summary>
	/// Returns false and takes nothing when no lock object exists. Callers should pair
	/// __global_unlock only with a true result.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	[DebuggerStepThrough]
	internal static bool __global_lock()
	{
		bool inited = false;
		if (AtExitLockIsInitialized())
		{
			Monitor.Enter(AtExitLockGet());
			inited = true;
		}
		return inited;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	[DebuggerStepThrough]
	internal static bool __global_unlock()
	{
		bool inited = false;
		if (AtExitLockIsInitialized())
		{
			Monitor.Exit(AtExitLockGet());
			inited = true;
		}
		return inited;
	}

	/// <summary>
	/// After the add-ref, this reports whether a lock object now exists.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	[DebuggerStepThrough]
	internal static bool __alloc_global_lock()
	{
		AtExitLockAddRef();
		return AtExitLockIsInitialized();
	}

	[DebuggerStepThrough]
	internal static void __dealloc_global_lock()
	{
		initFlag = initFlag - 1;
		if (initFlag == 0)
		{
			AtExitLockDestruct();
		}
	}

	/// <summary>
	/// The 128 bytes hold 32 entries of 4 bytes each. The begin pointer is stored encoded by
	/// _encode_pointer, and the end pointer starts equal to it, so the list starts empty. Returns 1
	/// on success and 0 when no lock could be set up.
	/// </summary>
	[DebuggerStepThrough]
	unsafe internal static int _initatexit_m()
	{
		bool lockTaken = true;
		int retval = 0;
		if (__alloc_global_lock() == lockTaken)
		{
			IntPtr mem = Marshal.AllocHGlobal(128);
			__onexitbegin_m = (delegate*<void>*)_encode_pointer(mem.ToPointer());
			__onexitend_m = __onexitbegin_m;
			__exit_list_size_m = 32U;
			retval = 1;
		}
		return retval;
	}

	[DebuggerStepThrough]
	unsafe internal static int _initatexit_app_domain()
	{
		bool lockTaken = true;
		if (__alloc_global_lock() == lockTaken)
		{
			IntPtr mem = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(mem.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32U;
		}
		// This returns 1 even when __alloc_global_lock fails and no list was set up, unlike
		// _initatexit_m, which returns 0 then.
		return 1;
	}

	[DebuggerStepThrough]
	unsafe internal static ModuleHandle ThisModuleHandle()
	{
		// Gets the handle of the module that defines the ThisModule type, which is the module this
		// code lives in.
		return typeof(CrtImplementationDetails.ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// The pointer value passed in is used as a metadata token. It is resolved within this module,
	/// and the method's native entry point is returned.
	/// </summary>
	[DebuggerStepThrough]
	unsafe internal static delegate*<void*> ThisModuleResolveMethod(delegate*<void*> methodToken)
	{
		return (delegate*<void*>)(ThisModuleHandle().ResolveMethodHandle((int)methodToken).GetFunctionPointer().ToPointer());
	}

	/// <summary>
	/// The fields are zeroed, then ClockReset stores the current time, so a new clock counts from
	/// the moment it is created. The one-argument form leaves the target at 0.0.
	/// </summary>
	unsafe internal static Clock* ClockInit(Clock* c)
	{
		c->tv_sec = 0;
		c->tv_usec = 0;
		c->count_up_to_secs = 0.0;
		ClockReset(c);
		return c;
	}
	unsafe internal static Clock* ClockInit(Clock* c, double count_up_to_secs)
	{
		c->tv_sec = 0;
		c->tv_usec = 0;
		c->count_up_to_secs = count_up_to_secs;
		ClockReset(c);
		return c;
	}
	/// <summary>
	/// Copies the start time and the target from src without resetting, so the copy measures from
	/// the same start as src.
	/// </summary>
	[SpecialName]
	unsafe internal static Clock * ClockInit(Clock* c, Clock* src)
	{
		c->tv_sec = src->tv_sec;
		c->tv_usec = src->tv_usec;
		c->count_up_to_secs = src->count_up_to_secs;
		return c;
	}
	unsafe internal static void ClockDestroy(Clock *c)
	{
	}
	/// <summary>
	/// &amp;tv_sec is passed as a timeval, so tv_sec and tv_usec must sit next to each other in the
	/// layout of a timeval.
	/// </summary>
	unsafe internal static void ClockReset(Clock *c)
	{
		gettimeofday((timeval*)&c->tv_sec, 0);
	}
	/// <summary>
	/// Restarts timing from now and sets a new target at the same time.
	/// </summary>
	unsafe internal static void ClockReset(Clock *c, double count_up_to_secs)
	{
		gettimeofday((timeval*)&c->tv_sec, 0);
		c->count_up_to_secs = count_up_to_secs;
	}
	unsafe internal static double ClockTimeRemaining(Clock *c)
	{
		// A negative result means the target time has passed; for example a target of 5.0 with
		// GetClockElapsedSeconds at 6.5 gives -1.5.
		return c->count_up_to_secs - GetClockElapsedSeconds(c);
	}

	// placement new which doesn't allocate but returns passed arg...
	unsafe internal static void* PlacementNew(uint _CountOrSize, void* _Where)
	{
		return _Where;
	}

	/// <summary>
	/// Does nothing, which matches PlacementNew: that method allocates nothing, so there is nothing
	/// to release.
	/// </summary>
	unsafe internal static void delete(void* _Ptr, void* _Where)
	{
	}

	/// <summary>
	/// The node's first slot holds the container pointer, and AuxContGetContainer reads it back.
	/// </summary>
	unsafe internal static std._Aux_cont* AuxContInit(
		std._Aux_cont* _Pnode, 
		std._Container_base_aux* _Pcont)
	{
		*(std._Container_base_aux**)_Pnode = _Pcont;
		return _Pnode;
	}

	unsafe internal static std._Container_base_aux* AuxContGetContainer(std._Aux_cont* _Pnode)
	{
		return *(std._Container_base_aux**)_Pnode;
	}

	unsafe internal static std._Container_base_aux* ContainerBaseAuxInit(std._Container_base_aux* _Left)
	{
		return _Left;
	}

	unsafe internal static void ContainerBaseAuxDestroy(std._Container_base_aux* _Pcont)
	{
	}

	unsafe internal static std._Iterator_base_aux* IteratorBaseAuxInit(std._Iterator_base_aux* _Pnext)
	{
		*(std._Container_base_aux**)_Pnext = null;
		return _Pnext;
	}

	/// <summary>
	/// Copies the pointer stored in the first slot of _Pcont, not the address _Pcont itself.
	/// </summary>
	unsafe internal static void IteratorBaseAuxSetContainer(
		std._Iterator_base_aux* _Pnext, 
		std._Container_base_aux* _Pcont)
	{
		*(std._Container_base_aux**)_Pnext = *(std._Container_base_aux**)_Pcont;
	}

	/// <summary>
	/// Two iterators count as belonging to the same container when their first slots are equal, so
	/// two unbound iterators (both null) also match.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	unsafe internal static bool IteratorBaseAuxSameContainer(std._Iterator_base_aux* _Pnext, std._Iterator_base_aux* _Other)
	{
		return *(std._Container_base_aux**)_Pnext == *(std._Container_base_aux**)_Other;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	unsafe internal static bool IteratorBaseAuxHasContainer(std._Iterator_base_aux* _Pnext)
	{
		return *(std._Container_base_aux**)_Pnext != null;
	}

	/// <summary>
	/// Compares the 16 GUID bytes in order and stops at the first difference. c becomes -1 or 1
	/// when a byte differs, and the method returns 1 only when all 16 bytes match. For example,
	/// GUIDs that differ only in their last byte take 16 steps and return 0.
	/// </summary>
	unsafe internal static int IsEqualGUID(_GUID* rguid1, _GUID* rguid2)
	{
		uint i = 16U;
		int c = 0;
		_GUID* pcGuid1 = rguid1;
		_GUID* pcGuid2 = rguid2;
		if (0 != i)
		{
			while (true)
			{
				byte b1 = *(byte*)pcGuid1;
				byte b2 = *(byte*)pcGuid2;
				if (b1 < b2)
				{
					c = -1;
					break;
				}
				if (b1 > b2)
				{
					c = 1;
					break;
				}
				// i counts the bytes still to compare. At 1 the last byte has just been checked,
				// so the loop ends before the pointers move past the 16th byte.
				if (i == 1)
				{
					break;
				}
				--i;
				pcGuid1 = (_GUID*)((byte*)pcGuid1 + 1);
				pcGuid2 = (_GUID*)((byte*)pcGuid2 + 1);
			}
		}
		return c == 0 ? 1 : 0;
	}

	unsafe internal static int GuidEquals(_GUID* guidOne, _GUID* guidOther)
	{
		return IsEqualGUID(guidOne, guidOther);
	}

	unsafe internal static void DestroyDeviceConfig(DeviceConfig* dev)
	{
		// The DeviceConfig keeps its string map at byte offset 52, and that map is the only part
		// cleared here.
		ClearStringMap((std.StringMap*)((byte*)dev + 52));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	unsafe internal static bool BaseConfigIsValid(DeviceConfig* dev)
	{
		// Reports every config as invalid, whatever it contains.
		return false;
	}

	/// <summary>
	/// The base instance hooks do nothing. Each one accepts its arguments and returns.
	/// </summary>
	unsafe internal static void BaseInstanceInit(DeviceInstance *dev)
	{
	}

	unsafe internal static void BaseInstanceShutdown(DeviceInstance *dev)
	{
	}

	unsafe internal static void BaseInstanceUpdate(DeviceInstance *dev, FlightData fd, Bitmap tex, double dt)
	{
	}

	unsafe internal static void BaseInstanceSoftButton(DeviceInstance *dev, uint button, [MarshalAs(UnmanagedType.U1)] bool state)
	{
	}

	/// <summary>
	/// Writes the red index at offset 8 and the green index at offset 12, and leaves every other
	/// field of the LED unchanged.
	/// </summary>
	unsafe internal static void InitLed(LED *led, int index_r, int index_g)
	{
		*(int*)((byte*)led + 8) = index_r;
		*(int*)((byte*)led + 12) = index_g;
	}

	/// <summary>
	/// The end iterator holds the owner at offset 0, copied from the map's first int, and a node
	/// pointer at offset 4. That node is the head node stored at offset 24 of the map.
	/// </summary>
	unsafe internal static std.StringMap.iterator* StringMapEnd(std.StringMap *_This, std.StringMap.iterator* _Result)
	{
		std.StringMapNodeBase._Node* _Head = *(std.StringMapNodeBase._Node**)((byte*)_This + 24);
		*(int*)_Result = 0;
		*(std.StringMapNodeBase._Node**)((byte*)_Result + 4) = _Head;
		if  (_This == null)
		{
			_invalid_parameter_noinfo ();
		}
		*(int*)_Result = *(int*)_This;
		return _Result;
	}

	unsafe internal static uint StringMapSize(std.StringMap *_This)
	{
		// The element count is kept at offset 28 of the map.
		return (uint)(*(int*)((byte*)_This + 28));
	}

	/// <summary>
	/// The vector keeps its first pointer at offset 12 and its last pointer at offset 16. The check
	/// calls _invalid_parameter_noinfo unless the position lies between them. The iterator stores
	/// the owner at 0 and the position at 4.
	/// </summary>
	unsafe internal static std.LedConditionVectorIterator* LedConditionsBegin(std.LedConditionVector *_This, std.LedConditionVectorIterator* _Result)
	{
		LEDCondition **_Start = (LEDCondition**)*(int*)((byte*)_This + 12);
		*(int*)_Result = 0;
		if (_This == null ||
			(LEDCondition**)*(int*)((byte*)_This + 12) > _Start ||
			_Start > (LEDCondition**)*(int*)((byte*)_This + 16))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)_Result = *(int*)_This;
		*(int*)((byte*)_Result + 4) = (int)_Start;
		return _Result;
	}

	/// <summary>
	/// This is the same layout and check as LedConditionsBegin, but it uses the last pointer as the
	/// position.
	/// </summary>
	unsafe internal static std.LedConditionVectorIterator* LedConditionsEnd(std.LedConditionVector *_This, std.LedConditionVectorIterator* _Result)
	{
		LEDCondition **_Last = (LEDCondition**)*(int*)((byte*)_This + 16);
		*(int*)_Result = 0;
		if (_This == null ||
			(LEDCondition**)*(int*)((byte*)_This + 12) > _Last ||
			_Last > (LEDCondition**)*(int*)((byte*)_This + 16))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)_Result = *(int*)_This;
		*(int*)((byte*)_Result + 4) = (int)_Last;
		return _Result;
	}

	/// <summary>
	/// This follows the same layout as StringMapEnd: the head node is at offset 24, and the result
	/// holds the owner and the node.
	/// </summary>
	unsafe internal static std.StringScalarMapB.iterator* StringScalarMapBEnd(std.StringScalarMapB *_This, std.StringScalarMapB.iterator* _Result)
	{
		std.StringScalarMapBNodeBase._Node* _Head = *(std.StringScalarMapBNodeBase._Node**)((byte*)_This + 24);
		*(int*)_Result = 0;
		*(std.StringScalarMapBNodeBase._Node**)((byte*)_Result + 4) = _Head;
		if  (_This == null)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)_Result = *(int*)_This;
		return _Result;
	}

	unsafe internal static std.DeviceVectorIterator* DeviceInstancesBegin(std.DeviceVector *_This, std.DeviceVectorIterator* _Result)
	{
		DeviceInstance **_Start = *(DeviceInstance***)((byte*)_This + 12);
		*(int*)_Result = 0;
		if (_This == null ||
			*(DeviceInstance***)((byte*)_This + 12) > _Start ||
			_Start > *(DeviceInstance***)((byte*)_This + 16))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)_Result = *(int*)_This;
		*(DeviceInstance***)((byte*)_Result + 4) = _Start;
		return _Result;
	}

	unsafe internal static std.DeviceVectorIterator* DeviceInstancesEnd(std.DeviceVector *_This, std.DeviceVectorIterator* _Result)
	{
		DeviceInstance **_Last = *(DeviceInstance***)((byte*)_This + 16);
		*(int*)_Result = 0;
		if (_This == null ||
			*(DeviceInstance***)((byte*)_This + 12) > _Last ||
			_Last > *(DeviceInstance***)((byte*)_This + 16))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)_Result = *(int*)_This;
		*(DeviceInstance***)((byte*)_Result + 4) = _Last;
		return _Result;
	}

	/// <summary>
	/// Takes the byte distance from the first pointer (offset 12) to the last pointer (offset 16)
	/// and shifts it right by 2 to divide by the 4-byte pointer size. For example, 0x1010 minus
	/// 0x1000 is 16 bytes, which is 4 instances.
	/// </summary>
	unsafe internal static uint DeviceInstancesSize(std.DeviceVector *_This)
	{
		return (uint)(*(int*)((byte*)_This + 16) - *(int*)((byte*)_This + 12) >> 2);
	}

	/// <summary>
	/// The root's first int holds a GCHandle, and the Mutex that handle targets is returned.
	/// </summary>
	unsafe internal static Mutex MutexAutoRootGet(msclr.MutexAutoRoot *_This)
	{
		GCHandle gchandle = (GCHandle)(new IntPtr(*(int*)_This));
		return (Mutex)(gchandle.Target);
	}

	unsafe internal static std.StringScalarMapA.iterator* StringScalarMapAEnd(std.StringScalarMapA *_This, std.StringScalarMapA.iterator* _Result)
	{
		std.StringScalarMapANodeBase._Node *_Head = *(std.StringScalarMapANodeBase._Node**)((byte*)_This + 24);
		*(int*)_Result = 0;
		*(std.StringScalarMapANodeBase._Node**)((byte*)_Result + 4) = _Head;
		if  (_This == null)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)_Result = *(int*)_This;
		return _Result;
	}

	/// <summary>
	/// FalconThreadAutoRootArrow and FalconThreadAutoRootGet read the same GCHandle slot and return
	/// the same target.
	/// </summary>
	unsafe internal static FalconThread FalconThreadAutoRootArrow(msclr.FalconThreadAutoRoot *_This)
	{
		GCHandle gchandle = (GCHandle)(new IntPtr(*(int*)_This));
		return (FalconThread)(gchandle.Target);
	}
	unsafe internal static FalconThread FalconThreadAutoRootGet(msclr.FalconThreadAutoRoot* _This)
	{
		GCHandle gchandle = (GCHandle)(new IntPtr(*(int*)_This));
		return (FalconThread)(gchandle.Target);
	}

	unsafe internal static std.StringScalarPairA* StringScalarMapAIteratorArrow(std.StringScalarMapA.iterator* _This)
	{
		return StringScalarMapAConstIteratorArrow((std.StringScalarMapA.const_iterator*)(_This));
	}

	/// <summary>
	/// Both iterators must have the same non-zero owner at offset 0, or _invalid_parameter_noinfo
	/// is called. Their positions are then compared at offset 4.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	unsafe internal static bool StringScalarMapAIteratorEqual(std.StringScalarMapA.const_iterator* _This, std.StringScalarMapA.const_iterator* _Right)
	{
		if (*(int*)_This == 0 || *(int*)_This != *(int*)_Right)
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((byte*)_This + 4) == *(int*)((byte*)_Right + 4);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	unsafe internal static bool StringScalarMapAIteratorNotEqual(std.StringScalarMapA.const_iterator *_This, std.StringScalarMapA.const_iterator *_Right)
	{
		return !StringScalarMapAIteratorEqual(_This, _Right);
	}

	unsafe internal static DeviceInstance** DeviceInstanceIteratorDeref(std.DeviceVectorIterator *_This)
	{
		return GetDeviceIteratorElement((std.DeviceVectorConstIterator*)(_This));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	unsafe internal static bool DeviceInstanceIteratorNotEqual(std.DeviceVectorConstIterator *_This, std.DeviceVectorConstIterator *_Right)
	{
		return !DeviceIteratorsEqual(_This, _Right);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	unsafe internal static bool StringScalarMapBIteratorEqual(std.StringScalarMapB.const_iterator *_This, std.StringScalarMapB.const_iterator *_Right)
	{
		if (*(int*)_This == 0 || *(int*)_This != *(int*)_Right)
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((byte*)_This + 4) == *(int*)((byte*)_Right + 4);
	}

	/// <summary>
	/// Each element takes 28 bytes, so a span of 84 bytes between the first and last pointers gives
	/// 3 strings.
	/// </summary>
	unsafe internal static uint StringVectorSize(std.StringVector *_This)
	{
		return (uint)((*(int*)((byte*)_This + 16) - *(int*)((byte*)_This + 12)) / 28);
	}

	/// <summary>
	/// A position equal to the size or larger calls _invalid_parameter_noinfo; for example, a size
	/// of 3 accepts only 0 to 2. The element's address is first plus _Pos times 28.
	/// </summary>
	unsafe internal static std.basic_string* StringVectorAt(std.StringVector *_This, uint _Pos)
	{
		if (_Pos >= (uint)((*(int*)((byte*)_This + 16) - *(int*)((byte*)_This + 12)) / 28))
		{
			_invalid_parameter_noinfo();
		}
		return (std.basic_string*)(*(byte**)((byte*)_This + 12) + _Pos * 28U);
	}

	/// <summary>
	/// The list's count is kept at offset 24.
	/// </summary>
	unsafe internal static uint ScalarListSize(std.ScalarList *_This)
	{
		return (uint)(*(int*)((byte*)_This + 24));
	}

	unsafe internal static std.StringPair* StringMapIteratorArrow(std.StringMap.iterator *value)
	{
		return StringMapConstIteratorArrow((std.StringMap.const_iterator*)(value));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	unsafe internal static bool StringMapIteratorNotEqual(std.StringMap.const_iterator *_This, std.StringMap.const_iterator *_Right)
	{
		return !StringMapIteratorsEqual(_This, _Right);
	}

	unsafe internal static LEDCondition** LedConditionIteratorDeref(std.LedConditionVectorIterator *_This)
	{
		return GetLedConditionIteratorElement((std.LedConditionVectorConstIterator*)(_This));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	unsafe internal static bool LedConditionIteratorNotEqual(std.LedConditionVectorConstIterator *_This, std.LedConditionVectorConstIterator *_Right)
	{
		return !LedConditionIteratorsEqual(_This, _Right);
	}

	/// <summary>
	/// Only the string at the start of the pair is tidied.
	/// </summary>
	unsafe internal static void StringScalarMapBPairDestroy(std.StringScalarPairB *_This)
	{
		TidyString((std.basic_string*)_This);
	}

	unsafe internal static void StringScalarMapAPairDestroy(std.StringScalarPairA *_This)
	{
		TidyString((std.basic_string*)_This);
	}

	/// <summary>
	/// A node's key string starts 12 bytes into the node.
	/// </summary>
	unsafe internal static std.basic_string* StringMapNodeKey(std.StringMapNodeBase._Node *_Pnode)
	{
		return (std.basic_string*)((byte*)_Pnode + 12);
	}

	/// <summary>
	/// The node found by FindStringMapNode is wrapped in an iterator that also carries the map's
	/// owner value.
	/// </summary>
	unsafe internal static std.StringMap.iterator* StringMapFind(std.StringMap *_This, std.StringMap.iterator *_Result, std.basic_string *_Keyval)
	{
		std.StringMapNodeBase._Node *_Head = FindStringMapNode(_This, _Keyval);
		*(int*)_Result = 0;
		*(std.StringMapNodeBase._Node**)((byte*)_Result + 4) = _Head;
		if  (_This == null)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)_Result = *(int*)_This;
		return _Result;
	}

	/// <summary>
	/// A non-zero byte at offset 69 ends the walk. Each node's subtree at offset 8 is erased
	/// recursively, and the walk then follows the pointer at offset 0 in a loop. That next pointer
	/// is read before the node's value is destroyed and the node is freed.
	/// </summary>
	unsafe internal static void StringMapEraseSubtree(std.StringMap *_This, std.StringMapNodeBase._Node *_Rootnode)
	{
		std.StringMapNodeBase._Node *_Pnode = _Rootnode;
		while (*(sbyte*)((byte*)_Pnode + 69) == 0)
		{
			StringMapEraseSubtree(_This, *(std.StringMapNodeBase._Node**)((byte*)_Pnode + 8));
			_Pnode = *(std.StringMapNodeBase._Node**)_Pnode;
			DestroyStringMapNodeValue(_Rootnode);
			delete(_Rootnode);
			_Rootnode = _Pnode;
		}
	}

	/// <summary>
	/// The head node sits at offset 24. These helpers return the addresses of its slots: leftmost
	/// at +0, root at +4 and rightmost at +8.
	/// </summary>
	unsafe internal static std.StringMapNodeBase._Node** StringMapLeftmost(std.StringMap *_This)
	{
		return *(std.StringMapNodeBase._Node***)((byte*)_This + 24);
	}

	unsafe internal static std.StringMapNodeBase._Node** StringMapRightmost(std.StringMap *_This)
	{
		return (std.StringMapNodeBase._Node**)(*(byte**)((byte*)_This + 24) + 8);
	}

	unsafe internal static std.StringMapNodeBase._Node** StringMapRoot(std.StringMap *_This)
	{
		return (std.StringMapNodeBase._Node**)(*(byte**)((byte*)_This + 24) + 4);
	}

	/// <summary>
	/// The allocators hold no state, so each Init helper just hands back the pointer it was given.
	/// </summary>
	unsafe internal static std.EmptyAllocatorA* StringMapAllocatorInit(std.EmptyAllocatorA* _Right)
	{
		return _Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	unsafe internal static bool StringLessCompare(std.StringLess *_This, std.basic_string *_Left, std.basic_string *_Right)
	{
		return StringLess(_Left, _Right);
	}

	unsafe internal static std.StringPairAllocator* StringMapNodeAllocatorInit(std.StringPairAllocator* _Right)
	{
		return _Right;
	}

	[SpecialName]
	unsafe internal static std.StringPairAllocator* StringMapNodeAllocatorAssign(std.StringPairAllocator* _Left, std.StringPairAllocator* _Right)
	{
		return _Left;
	}

	/// <summary>
	/// Integer keys start 12 bytes into the node, the same offset used for string keys.
	/// </summary>
	unsafe internal static int* IntSetNodeKey(std.IntSetNodeBase._Node *_Pnode)
	{
		return (int*)((byte*)_Pnode + 12);
	}

	unsafe internal static std.IntSet.iterator* IntSetEnd(std.IntSet *_This, std.IntSet.iterator *_Result)
	{
		std.IntSetNodeBase._Node *_Head = *(std.IntSetNodeBase._Node**)((byte*)_This + 24);
		*(int*)_Result = 0;
		*(std.IntSetNodeBase._Node**)((byte*)_Result + 4) = _Head;
		if  (_This == null)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)_Result = *(int*)_This;
		return _Result;
	}

	/// <summary>
	/// This builds the iterator in the same way as StringMapFind, around the node that
	/// FindIntSetNode returns.
	/// </summary>
	unsafe internal static std.IntSet.iterator* IntSetFind(std.IntSet *_This, std.IntSet.iterator *_Result, int *_Keyval)
	{
		std.IntSetNodeBase._Node *_Head = FindIntSetNode(_This, _Keyval);
		*(int*)_Result = 0;
		*(std.IntSetNodeBase._Node**)((byte*)_Result + 4) = _Head;
		if  (_This == null)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)_Result = *(int*)_This;
		return _Result;
	}

	unsafe internal static std.EmptyAllocatorB* IntSetNodeAllocatorInit(std.EmptyAllocatorB* _Right)
	{
		return _Right;
	}

	/// <summary>
	/// Strict less-than: equal keys give false in both directions, so the set treats them as the
	/// same key.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	unsafe internal static bool IntLessCompare(std.IntLess *_This, int *_Left, int *_Right)
	{
		return *_Left < *_Right;
	}

	unsafe internal static std.IntAllocator* IntAllocatorInit(std.IntAllocator* _Right)
	{
		return _Right;
	}
}
