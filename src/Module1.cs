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
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool blp()
	{
		return (__native_dllmain_reason != uint.MaxValue) ? true : false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool blq()
	{
		return __native_dllmain_reason == 1U;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool blr()
	{
		return __native_dllmain_reason == 0U;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool bls()
	{
		return (__native_vcclrit_reason != uint.MaxValue) ? true : false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool blt()
	{
		// True unless the DllMain reason is 0 or 1 and the vcclrit reason is still unset.
		return (__native_dllmain_reason == uint.MaxValue) ? true :
			(__native_vcclrit_reason != uint.MaxValue) ? true :
			(__native_dllmain_reason != 1U && __native_dllmain_reason != 0U) ? true : false;
	}

	internal unsafe static int blu(void* cookie)
	{
		GC.KeepAlive((object)int.MaxValue);
		return 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool blx()
	{
		return (blv() && !initializedPerProcess ||
			blw() && !initializedNative && (__native_startup_state == __enative_startup_state.__uninitialized)) ? true : false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool bly()
	{
		return entered;
	}

	internal static void bma()
	{
		domainInitialized = 0;
	}

	internal static void bmb()
	{
		isUninitialized = 0;
	}

	internal static void bmc()
	{
		staticDomainUnloaded = false;
	}

	internal static void bmd()
	{
		dynamicDomainInitStatus = f.Progress.State.NotStarted;
	}

	internal static void bme()
	{
		staticDomainInitStatus = f.Progress.State.NotStarted;
	}

	internal static void bmf()
	{
		dynamicDomainLoadErrorStatus = f.Progress.State.NotStarted;
	}

	internal static void bmg()
	{
		staticDomainLoadErrorStatus = f.Progress.State.NotStarted;
	}

	unsafe internal static void bmi(f.LanguageSupport* pLS)
	{
		bmy((j*)pLS, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		blz();
	}

	[DebuggerStepThrough]
	unsafe internal static void bmm(f.LanguageSupport* pLS)
	{
		bmy((j*)pLS, "The C++ module failed to load during registration for the unload events.\n");
		egd(new EventHandler(bmr));
	}

	unsafe internal static void bmo()
	{
		_app_exit_callback();
	}

	unsafe internal static int bmp(void* cookie)
	{
		_exit_callback();
		initializedPerProcess = false;
		// _cexit runs only when native start-up was done from the static constructor; otherwise
		// the native state is left as it is and only the flags are cleared.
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
	internal static void bmr(object source, EventArgs arguments)
	{
		// The exchange lets exactly one unload event pass, even if several handlers fire or race;
		// later calls see isUninitialized already 1 and do nothing.
		if (domainInitialized != 0 &&
			Interlocked.Exchange(ref isUninitialized, 1) == 0)
		{
			// Only the caller that brings useCount to zero runs bmq; earlier releases just run the
			// exit callbacks.
			bool succeeded = Interlocked.Decrement(ref useCount) == 0;
			_app_exit_callback();
			if (succeeded)
			{
				bmq();
			}
		}
	}

	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	unsafe internal static void bms(f.LanguageSupport* pLS, Exception outerFilterException)
	{
		try
		{
			// Same last-release rule as bmr: bmq runs only when this decrement reaches zero.
			bool releaseSucceeded = Interlocked.Decrement(ref useCount) == 0;
			bmo();
			if (releaseSucceeded)
			{
				bmq();
			}
		}
		catch (Exception ex)
		{
			// A failure during cleanup is reported alongside the exception that started it, not in
			// place of it.
			egc(outerFilterException, ex);
		}
		catch
		{
			Exception ex = null;
			egc(outerFilterException, ex);
		}
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	unsafe internal static void bmt(f.LanguageSupport* pLS)
	{
		bool initIncremented = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			bmy((j*)pLS, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			// The empty try with work in finally keeps a thread abort from landing between the
			// increment and setting initIncremented, so the count and the flag always agree.
			try
			{}
			finally
			{
				Interlocked.Increment(ref useCount);
				initIncremented = true;
			}
			bmn(pLS);
		}
		catch (Exception ex)
		{
			// Only undo the use count if it was actually taken; otherwise bms would decrement a
			// count this call never raised.
			if (initIncremented)
			{
				bms(pLS, ex);
			}
			// The message reported is whichever text bmy stored last, which tells the stage that
			// failed.
			ega(bmz((j*)pLS), (Exception)(ex));
		}
		catch
		{
			Exception ex = null;
			if (initIncremented)
			{
				bms(pLS, ex);
			}
			ega(bmz((j*)pLS), ex);
		}
	}

	unsafe internal static f.LanguageSupport* bmu(f.LanguageSupport* pLS)
	{
		bmw((j*)pLS);
		return pLS;
	}

	unsafe internal static void bmv(f.LanguageSupport* pLS)
	{
		bmx((j*)pLS);
	}

	[DebuggerStepThrough]
	unsafe internal static j* bmw(j* pLS)
	{
		// The handle starts empty; bmy later stores the current failure message in it and bmz
		// reads it back for the error report, so bmw must run before either.
		GCHandle gchandle = GCHandle.Alloc(null);
		*(void**)pLS = ((IntPtr)gchandle).ToPointer();
		return pLS;
	}

	[DebuggerStepThrough]
	unsafe internal static void bmx(j* pLS)
	{
		IntPtr ptr = new IntPtr(*(void**)pLS);
		GCHandle gchandle = (GCHandle)(ptr);
		// The handle is freed, then the slot is cleared so a later bmx or bmz cannot reuse a dead
		// handle.
		gchandle.Free();
		*(void**)pLS = null;
	}

	[DebuggerStepThrough]
	unsafe internal static j* bmy(j* pLS, String t)
	{
		IntPtr ptr = new IntPtr(*(void**)pLS);
		GCHandle gchandle = (GCHandle)(ptr);
		gchandle.Target = t;
		return pLS;
	}

	unsafe internal static String bmz(j* pLS)
	{
		IntPtr ptr = new IntPtr(*(void**)pLS);
		GCHandle gchandle = (GCHandle)(ptr);
		return (String)(gchandle.Target);
	}

	[SpecialName]
	unsafe internal static std._Container_base_aux* bnd(
		std._Container_base_aux* _Left, 
		std._Container_base_aux* _Right)
	{
		return _Left;
	}

	unsafe internal static sbyte* bnf(std.logic_error* error)
	{
		// The message text is kept in the string member 12 bytes into the error object; bnk reads
		// the same offset.
		sbyte* rv = egi((std.RawBlock*)((byte*)error + 12));
		return rv;
	}

	unsafe internal static sbyte* bnk(std.runtime_error* error)
	{
		sbyte* rv = egi((std.RawBlock*)((byte*)error + 12));
		return rv;
	}

	unsafe internal static void _AtModuleExit_m(delegate*<void> pf)
	{
		// A nonzero return means the exit routine was not recorded, and the process aborts instead
		// of running without it.
		if (_atexit_m_appdomain(pf) != 0)
		{
			abort();
		}
	}

	unsafe internal static std._Fac_node* bns(
		std._Fac_node* _Pnode, 
		std._Fac_node* _Nextarg, 
		std.locale.facet* _Facptrarg)
	{
		*(std._Fac_node**)_Pnode = _Nextarg;
		*(std.locale.facet**)((byte*)_Pnode + 4) = _Facptrarg;
		return _Pnode;
	}

	unsafe internal static void _Fac_tidy_m()
	{
		std._Fac_node* p;
		int errcode = 0;
		bool locked = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{}
			finally
			{
				egk(errcode);
				locked = true;
			}
			// Each node is unlinked from the head before it is freed, so the list never points at
			// freed memory while the loop runs.
			while (facetListHead != null)
			{
				p = facetListHead;
				facetListHead = *(std._Fac_node**)facetListHead;
				// Passing 1 makes bnu free the node as well as tear it down.
				bnu(p, 1U);
			}
		}
		finally
		{
			if (locked)
			{
				egl(errcode);
			}
		}
	}

	unsafe internal static void* bnu(std._Fac_node* a, uint b)
	{
		bnt(a);
		// Bit 0 of b selects freeing the memory; without it the node is only torn down and stays
		// allocated.
		if ((b & 1) != 0)
		{
			delete((void*)(a));
		}
		return (void*)(a);
	}

	unsafe internal static void bnv(std.locale.facet* _Facptr)
	{
		// The tidy routine is registered only when the list is empty, that is once for the first
		// facet, so it is not queued again for each facet added.
		if (facetListHead == null)
		{
			_AtModuleExit_m(&_Fac_tidy_m);
		}
		// 8 bytes hold two 4-byte pointers: the next node at offset 0 and the facet at offset 4,
		// the layout bns and the tidy loop also use.
		std._Fac_node* _newnode = (std._Fac_node*)@new(8U);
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
				delete((void*)(_newnode));
			}
		}
		facetListHead = _Pnode;
	}

	[SpecialName]
	unsafe internal static std.RawHandle* bnw(std.RawHandle* _Left, std.RawHandle* _Right)
	{
		return _Left;
	}

	[DebuggerStepThrough]
	unsafe internal static ValueType bny()
	{
		if (initToken != null)
		{
			return (ValueType)(GCHandle.FromIntPtr(new IntPtr(initToken)));
		}
		else
		{
			return null;
		}
	}

	[DebuggerStepThrough]
	unsafe internal static void bnz(object value)
	{
		initToken = null;
		boa(value);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	[DebuggerStepThrough]
	internal static bool bod()
	{
		return (bob() != null) ? true : false;
	}

	[DebuggerStepThrough]
	unsafe internal static void boe()
	{
		// The lock object is created only on first use, and the counter restarts at 0 so the
		// increment below leaves it at 1.
		if (!bod())
		{
			Object obj = new Object();
			initToken = null;
			boa(obj);
			initFlag = 0;
		}
		// initFlag counts users of the lock object; each bok or boe must be matched by one bof or
		// bol.
		initFlag = initFlag + 1;
	}

	[DebuggerStepThrough]
	internal static void bof()
	{
		initFlag = initFlag - 1;
		// When the last user releases, boc runs; bof and bol behave the same way.
		if (initFlag == 0)
		{
			boc();
		}
	}

	[DebuggerStepThrough]
	internal static void bog()
	{
		Monitor.Enter(bob());
	}

	[DebuggerStepThrough]
	internal static void boh()
	{
		Monitor.Exit(bob());
	}

	[return: MarshalAs(UnmanagedType.U1)]
	[DebuggerStepThrough]
	internal static bool boi()
	{
		bool inited = false;
		// Enter and exit are skipped when no lock object exists; the return value tells the caller
		// whether the monitor was actually entered or left.
		if (bod())
		{
			Monitor.Enter(bob());
			inited = true;
		}
		return inited;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	[DebuggerStepThrough]
	internal static bool boj()
	{
		bool inited = false;
		if (bod())
		{
			Monitor.Exit(bob());
			inited = true;
		}
		return inited;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	[DebuggerStepThrough]
	internal static bool bok()
	{
		Module1.boe();
		return Module1.bod();
	}

	[DebuggerStepThrough]
	internal static void bol()
	{
		initFlag = initFlag - 1;
		if (initFlag == 0)
		{
			boc();
		}
	}

	[DebuggerStepThrough]
	unsafe internal static int _initatexit_m()
	{
		bool lockTaken = true;
		int retval = 0;
		if (bok() == lockTaken)
		{
			// 128 bytes hold 32 entries of 4-byte function pointers, which is why the list size is
			// set to 32.
			IntPtr mem = Marshal.AllocHGlobal(128);
			__onexitbegin_m = (delegate*<void>*)_encode_pointer(mem.ToPointer());
			// Begin equals end means the exit list starts empty.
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
		if (bok() == lockTaken)
		{
			IntPtr mem = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(mem.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32U;
		}
		// This returns 1 even when bok fails and no list was set up, unlike _initatexit_m, which
		// returns 0 then.
		return 1;
	}

	[DebuggerStepThrough]
	unsafe internal static ModuleHandle bom()
	{
		return typeof(f.ThisModule).Module.ModuleHandle;
	}

	[DebuggerStepThrough]
	unsafe internal static delegate*<void*> bon(delegate*<void*> methodToken)
	{
		// The token is taken as a metadata method token in this module and resolved to a callable
		// native entry point.
		return (delegate*<void*>)(bom().ResolveMethodHandle((int)methodToken).GetFunctionPointer().ToPointer());
	}

	unsafe internal static Clock* boo(Clock* c)
	{
		c->tv_sec = 0;
		c->tv_usec = 0;
		c->count_up_to_secs = 0.0;
		boq(c);
		return c;
	}
	unsafe internal static Clock* boo(Clock* c, double count_up_to_secs)
	{
		c->tv_sec = 0;
		c->tv_usec = 0;
		c->count_up_to_secs = count_up_to_secs;
		boq(c);
		return c;
	}
	[SpecialName]
	unsafe internal static Clock * boo(Clock* c, Clock* src)
	{
		c->tv_sec = src->tv_sec;
		c->tv_usec = src->tv_usec;
		c->count_up_to_secs = src->count_up_to_secs;
		return c;
	}
	unsafe internal static void bop(Clock *c)
	{
	}
	unsafe internal static void boq(Clock *c)
	{
		// The call writes seconds and microseconds in one go, so tv_usec must sit directly after
		// tv_sec in Clock.
		gettimeofday((timeval*)&c->tv_sec, 0);
	}
	unsafe internal static void boq(Clock *c, double count_up_to_secs)
	{
		gettimeofday((timeval*)&c->tv_sec, 0);
		c->count_up_to_secs = count_up_to_secs;
	}
	unsafe internal static double bou(Clock *c)
	{
		// A negative result means the target time has passed; for example a target of 5.0 with bor
		// at 6.5 gives -1.5.
		double time_remaining = c->count_up_to_secs - bor(c);
		return time_remaining;
	}

	// placement new which doesn't allocate but returns passed arg...
	unsafe internal static void* @new(uint _CountOrSize, void* _Where)
	{
		void* ptr = _Where ;  
		return ptr ;
	}

	unsafe internal static void delete(void* _Ptr, void* _Where)
	{
	}

	unsafe internal static std._Aux_cont* bov(
		std._Aux_cont* _Pnode, 
		std._Container_base_aux* _Pcont)
	{
		*(std._Container_base_aux**)_Pnode = _Pcont;
		return _Pnode;
	}

	unsafe internal static std._Container_base_aux* bow(std._Aux_cont* _Pnode)
	{
		std._Container_base_aux* _Tmp = *(std._Container_base_aux**)_Pnode;
		return _Tmp;
	}

	unsafe internal static std._Container_base_aux* bnd(std._Container_base_aux* _Left)
	{
		return _Left;
	}

	unsafe internal static void box(std._Container_base_aux* _Pcont)
	{
	}

	unsafe internal static std._Iterator_base_aux* boy(std._Iterator_base_aux* _Pnext)
	{
		*(std._Container_base_aux**)_Pnext = null;
		return _Pnext;
	}

	unsafe internal static void boz(
		std._Iterator_base_aux* _Pnext, 
		std._Container_base_aux* _Pcont)
	{
		*(std._Container_base_aux**)_Pnext = *(std._Container_base_aux**)_Pcont;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	unsafe internal static bool bpb(std._Iterator_base_aux* _Pnext, std._Iterator_base_aux* _Other)
	{
		bool _Res = *(std._Container_base_aux**)_Pnext == *(std._Container_base_aux**)_Other;
		return _Res;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	unsafe internal static bool bpc(std._Iterator_base_aux* _Pnext)
	{
		bool _Res = *(std._Container_base_aux**)_Pnext != null;
		return _Res;
	}

	unsafe internal static int IsEqualGUID(_GUID* rguid1, _GUID* rguid2)
	{
		// Compares all 16 bytes in order and stops at the first byte that differs.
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
				if (i == 1)
				{
					break;
				}
				--i;
				pcGuid1 = (_GUID*)((byte*)pcGuid1 + 1);
				pcGuid2 = (_GUID*)((byte*)pcGuid2 + 1);
			}
		}
		// Only the equal case returns 1; a difference in either direction returns 0.
		int t = c == 0 ? 1 : 0;
		return t;
	}

	unsafe internal static int bpg(_GUID* guidOne, _GUID* guidOther)
	{
		int t = IsEqualGUID(guidOne, guidOther);
		return t;
	}

	unsafe internal static void bpr(DeviceConfig* dev)
	{
		Module1.brc((std.dk*)((byte*)dev + 52));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	unsafe internal static bool bpx(DeviceConfig* dev)
	{
		bool flag = false;
		return flag;
	}

	unsafe internal static void bqd(DeviceInstance *dev)
	{
	}

	unsafe internal static void bqe(DeviceInstance *dev)
	{
	}

	unsafe internal static void bqf(DeviceInstance *dev, FlightData fd, Bitmap tex, double dt)
	{
	}

	unsafe internal static void bqi(DeviceInstance *dev, uint button, [MarshalAs(UnmanagedType.U1)] bool state)
	{
	}

	unsafe internal static void bqu(LED *led, int index_r, int index_g)
	{
		*(int*)((byte*)led + 8) = index_r;
		*(int*)((byte*)led + 12) = index_g;
	}

	unsafe internal static std.dk.iterator* bra(std.dk *_This, std.dk.iterator* _Result)
	{
		std.dk.iterator* t;
		std.gm._Node* _Head = *(std.gm._Node**)((byte*)_This + 24);
		*(int*)_Result = 0;
		*(std.gm._Node**)((byte*)_Result + 4) = _Head;
		// The head is read from _This before this null check, so the check cannot stop that first
		// read.
		if  (_This == null)
		{
			_invalid_parameter_noinfo ();
		}
		*(int*)_Result = *(int*)_This;
		t = _Result;
		return t;
	}

	unsafe internal static uint brb(std.dk *_This)
	{
		uint t = (uint)(*(int*)((byte*)_This + 28));
		return t;
	}

	unsafe internal static std.et* brk(std.es *_This, std.et* _Result)
	{
		LEDCondition **_Start = (LEDCondition**)*(int*)((byte*)_This + 12);
		*(int*)_Result = 0;
		// The position must lie between the first and last pointers of the container before an
		// iterator to it is built.
		if (_This == null ||
			(LEDCondition**)*(int*)((byte*)_This + 12) > _Start ||
			_Start > (LEDCondition**)*(int*)((byte*)_This + 16))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)_Result = *(int*)_This;
		*(int*)((byte*)_Result + 4) = (int)_Start;
		std.et* t = _Result;
		return t;
	}

	unsafe internal static std.et* brl(std.es *_This, std.et* _Result)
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
		std.et* t = _Result;
		return t;
	}

	unsafe internal static std.dm.iterator* brp(std.dm *_This, std.dm.iterator* _Result)
	{
		std.dm.iterator* t;
		std.gp._Node* _Head = *(std.gp._Node**)((byte*)_This + 24);
		*(int*)_Result = 0;
		*(std.gp._Node**)((byte*)_Result + 4) = _Head;
		if  (_This == null)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)_Result = *(int*)_This;
		t = _Result;
		return t;
	}

	unsafe internal static std.fc* brr(std.fb *_This, std.fc* _Result)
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
		std.fc* t = _Result;
		return t;
	}

	unsafe internal static std.fc* brs(std.fb *_This, std.fc* _Result)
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
		std.fc* t = _Result;
		return t;
	}

	unsafe internal static uint brt(std.fb *_This)
	{
		// The byte span between the two pointers is shifted right by 2, dividing by the 4-byte
		// pointer size; for example a 12-byte span gives 3 elements.
		uint t = (uint)(*(int*)((byte*)_This + 16) - *(int*)((byte*)_This + 12) >> 2);
		return t;
	}

	unsafe internal static Mutex brv(msclr.fe *_This)
	{
		Mutex t;
		IntPtr ptr = new IntPtr(*(int*)_This);
		GCHandle gchandle = (GCHandle)(ptr);
		t = (Mutex)(gchandle.Target);
		return t;
	}

	unsafe internal static std.cy.iterator* bry(std.cy *_This, std.cy.iterator* _Result)
	{
		std.cy.iterator* t;
		std.ii._Node *_Head = *(std.ii._Node**)((byte*)_This + 24);
		*(int*)_Result = 0;
		*(std.ii._Node**)((byte*)_Result + 4) = _Head;
		if  (_This == null)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)_Result = *(int*)_This;
		t = _Result;
		return t;
	}

	unsafe internal static FalconThread bsb(msclr.fg *_This)
	{
		FalconThread t;
		IntPtr ptr = new IntPtr(*(int*)_This);
		GCHandle gchandle = (GCHandle)(ptr);
		t = (FalconThread)(gchandle.Target);
		return t;
	}
	unsafe internal static FalconThread bsc(msclr.fg* _This)
	{
		FalconThread t;
		IntPtr ptr = new IntPtr(*(int*)_This);
		GCHandle gchandle = (GCHandle)(ptr);
		t = (FalconThread)(gchandle.Target);
		return t;
	}

	unsafe internal static std.fh* bsd(std.cy.iterator* _This)
	{
		std.fh* t = cbu((std.cy.const_iterator*)(_This));
		return t;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	unsafe internal static bool bsf(std.cy.const_iterator* _This, std.cy.const_iterator* _Right)
	{
		// Both iterators must have a nonzero owner and the same owner; only then is comparing node
		// pointers meaningful.
		if (*(int*)_This == 0 || *(int*)_This != *(int*)_Right)
		{
			_invalid_parameter_noinfo();
		}
		bool t = *(int*)((byte*)_This + 4) == *(int*)((byte*)_Right + 4);
		return t;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	unsafe internal static bool bsg(std.cy.const_iterator *_This, std.cy.const_iterator *_Right)
	{
		bool t = !bsf(_This, _Right);
		return t;
	}

	unsafe internal static DeviceInstance** bsh(std.fc *_This)
	{
		DeviceInstance **t = bwt((std.fi*)(_This));
		return t;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	unsafe internal static bool bsj(std.fi *_This, std.fi *_Right)
	{
		bool t = !bwu(_This, _Right);
		return t;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	unsafe internal static bool bsk(std.dm.const_iterator *_This, std.dm.const_iterator *_Right)
	{
		if (*(int*)_This == 0 || *(int*)_This != *(int*)_Right)
		{
			_invalid_parameter_noinfo();
		}
		bool t = *(int*)((byte*)_This + 4) == *(int*)((byte*)_Right + 4);
		return t;
	}

	unsafe internal static uint bsr(std.cx *_This)
	{
		// Elements are 28 bytes each, so an 84-byte span counts as 3.
		uint t = (uint)((*(int*)((byte*)_This + 16) - *(int*)((byte*)_This + 12)) / 28);
		return t;
	}

	unsafe internal static std.RawBlock* bss(std.cx *_This, uint _Pos)
	{
		// Valid positions run from 0 to count minus 1; any position at or past the count is
		// reported as an invalid parameter.
		if (_Pos >= (uint)((*(int*)((byte*)_This + 16) - *(int*)((byte*)_This + 12)) / 28))
		{
			_invalid_parameter_noinfo();
		}
		std.RawBlock* t = (std.RawBlock*)(*(byte**)((byte*)_This + 12) + _Pos * 28U);
		return t;
	}

	unsafe internal static uint bsv(std.dr *_This)
	{
		uint t = (uint)(*(int*)((byte*)_This + 24));
		return t;
	}

	unsafe internal static std.fk* bsy(std.dk.iterator *t)
	{
		std.fk* _Result = ccy((std.dk.const_iterator*)(t));
		return _Result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	unsafe internal static bool bta(std.dk.const_iterator *_This, std.dk.const_iterator *_Right)
	{
		bool t = !bxz(_This, _Right);
		return t;
	}

	unsafe internal static LEDCondition** btc(std.et *_This)
	{
		LEDCondition** t = byj((std.fl*)(_This));
		return t;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	unsafe internal static bool bte(std.fl *_This, std.fl *_Right)
	{
		bool t = !byk(_This, _Right);
		return t;
	}

	unsafe internal static void btm(std.fu *_This)
	{
		egh((std.RawBlock*)_This);
	}

	unsafe internal static void bto(std.fh *_This)
	{
		egh((std.RawBlock*)_This);
	}

	unsafe internal static std.RawBlock* bug(std.gm._Node *_Pnode)
	{
		std.RawBlock* t = (std.RawBlock*)((byte*)_Pnode + 12);
		return t;
	}

	unsafe internal static std.dk.iterator* buj(std.dk *_This, std.dk.iterator *_Result, std.RawBlock *_Keyval)
	{
		std.dk.iterator* t;
		std.gm._Node *_Head = bzj(_This, _Keyval);
		*(int*)_Result = 0;
		*(std.gm._Node**)((byte*)_Result + 4) = _Head;
		if  (_This == null)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)_Result = *(int*)_This;
		t = _Result;
		return t;
	}

	unsafe internal static void buk(std.dk *_This, std.gm._Node *_Rootnode)
	{
		std.gm._Node *_Pnode = _Rootnode;
		// The flag byte at offset 69 marks the sentinel node; the subtree at offset 8 is cleared
		// recursively, and the walk then goes on through the child at offset 0, freeing each node
		// after its value is destroyed.
		while (*(sbyte*)((byte*)_Pnode + 69) == 0)
		{
			buk(_This, *(std.gm._Node**)((byte*)_Pnode + 8));
			_Pnode = *(std.gm._Node**)_Pnode;
			cll(_Rootnode);
			delete((void*)_Rootnode);
			_Rootnode = _Pnode;
		}
	}

	unsafe internal static std.gm._Node** bul(std.dk *_This)
	{
		std.gm._Node **t = *(std.gm._Node***)((byte*)_This + 24);
		return t;
	}

	unsafe internal static std.gm._Node** bum(std.dk *_This)
	{
		std.gm._Node **t = (std.gm._Node**)(*(byte**)((byte*)_This + 24) + 8);
		return t;
	}

	unsafe internal static std.gm._Node** bun(std.dk *_This)
	{
		std.gm._Node **t = (std.gm._Node**)(*(byte**)((byte*)_This + 24) + 4);
		return t;
	}

	unsafe internal static std.gz* buq(std.gz* _Right)
	{
		return _Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	unsafe internal static bool bur(std.ea *_This, std.RawBlock *_Left, std.RawBlock *_Right)
	{
		bool t = egx(_Left, _Right);
		return t;
	}

	unsafe internal static std.ga* bus(std.ga* _Right)
	{
		return _Right;
	}

	[SpecialName]
	unsafe internal static std.ga* bus(std.ga* _Left, std.ga* _Right)
	{
		return _Left;
	}

	unsafe internal static int* but(std.gn._Node *_Pnode)
	{
		int *t = (int*)((byte*)_Pnode + 12);
		return t;
	}

	unsafe internal static std.dl.iterator* buv(std.dl *_This, std.dl.iterator *_Result)
	{
		std.dl.iterator* t;
		std.gn._Node *_Head = *(std.gn._Node**)((byte*)_This + 24);
		*(int*)_Result = 0;
		*(std.gn._Node**)((byte*)_Result + 4) = _Head;
		if  (_This == null)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)_Result = *(int*)_This;
		t = _Result;
		return t;
	}

	unsafe internal static std.dl.iterator* bux(std.dl *_This, std.dl.iterator *_Result, int *_Keyval)
	{
		std.dl.iterator* t;
		std.gn._Node *_Head = cac(_This, _Keyval);
		*(int*)_Result = 0;
		*(std.gn._Node**)((byte*)_Result + 4) = _Head;
		if  (_This == null)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)_Result = *(int*)_This;
		t = _Result;
		return t;
	}

	unsafe internal static std.hh* bva(std.hh* _Right)
	{
		return _Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	unsafe internal static bool bvb(std.eb *_This, int *_Left, int *_Right)
	{
		// Keys are ordered by plain integer less-than, so equal keys compare false in both
		// directions.
		bool t = *_Left < *_Right;
		return t;
	}

	unsafe internal static std.hp* bvc(std.hp* _Right)
	{
		return _Right;
	}
}
