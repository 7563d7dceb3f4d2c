// Stand-in for the C runtime and the C++/CLI module start-up (msvcrt, msvcmrt, comsuppw):
// _invalid_parameter_noinfo_noreturn, _com_issue_error, the exit lists (_atexit_m, _exit_callback,
// _app_exit_callback, _cexit), the start-up statics, the gcroot<String^> of LanguageSupport, the
// DefaultDomain queries, std::exception_ptr copy/destroy, and ModuleUninitializer.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal partial class Module1
{
	internal static __scrt_native_startup_state __scrt_current_native_startup_state;
	/// <summary>
	/// No DllMain is running here, so the reason is the "none" value (above 1: managed code is safe).
	/// </summary>
	internal static uint __scrt_native_dllmain_reason = uint.MaxValue;
	internal static c.Progress buo, bur, bux, bva;
	internal static int buq, buv, buw;
	internal static bool buu, buy, bvb, buz, bus;

	private static readonly Stack<IntPtr> exitList = new Stack<IntPtr>();
	private static readonly Dictionary<int, object> gcRoots = new Dictionary<int, object>();
	private static int lastGcRoot;

	internal static void _invalid_parameter_noinfo_noreturn()
	{
		throw new ArgumentException("Invalid parameter passed to a C runtime function.");
	}

	internal static void _com_issue_error(int hr)
	{
		throw new COMException(null, hr);
	}

	/// <summary>
	/// The functions run last-registered first, once, at _exit_callback, _app_exit_callback, _cexit
	/// or process exit, whichever comes first: one process with one domain has one exit list.
	/// </summary>
	internal static unsafe int _atexit_m(delegate*<void> func)
	{
		lock (exitList)
		{
			if (exitList.Count == 0)
				AppDomain.CurrentDomain.ProcessExit += (s, e) => RunExitList();
			exitList.Push((IntPtr)func);
		}
		return 0;
	}

	private static unsafe void RunExitList()
	{
		while (true)
		{
			IntPtr f;
			lock (exitList)
			{
				if (exitList.Count == 0)
					return;
				f = exitList.Pop();
			}
			((delegate*<void>)f)();
		}
	}

	internal static void _exit_callback()
	{
		RunExitList();
	}

	internal static void _app_exit_callback()
	{
		RunExitList();
	}

	/// <summary>
	/// Exit processing without ending the process: the exit list, then the standard streams are
	/// flushed.
	/// </summary>
	internal static void _cexit()
	{
		RunExitList();
		Console.Out.Flush();
		Console.Error.Flush();
	}

	/// <summary>
	/// DefaultDomain::HasPerProcess and HasNative: this assembly has no per-process or native
	/// initialiser tables, its start-up is all managed.
	/// </summary>
	internal static bool fpc()
	{
		return false;
	}

	internal static bool fpd()
	{
		return false;
	}

	/// <summary>
	/// DefaultDomain::Initialize runs fpb (DoNothing) in the default domain, which is the only one
	/// here.
	/// </summary>
	internal static unsafe void fpg()
	{
		fpb(null);
	}

	/// <summary>
	/// DefaultDomain::Uninitialize runs fpx (the default-domain uninitialiser) there.
	/// </summary>
	internal static unsafe void fpy()
	{
		fpx(null);
	}

	/// <summary>
	/// gcroot&lt;String^&gt; ctor: the 32-bit slot holds a key into a managed table of roots.
	/// </summary>
	internal static unsafe aiw* fqh(aiw* pThis)
	{
		lock (gcRoots)
		{
			while (lastGcRoot == 0 || gcRoots.ContainsKey(lastGcRoot))
				lastGcRoot = (lastGcRoot + 1) & int.MaxValue;
			gcRoots[lastGcRoot] = null;
			*(int*)pThis = lastGcRoot;
		}
		return pThis;
	}

	internal static unsafe aiw* fqf(aiw* pThis, string s)
	{
		lock (gcRoots)
			gcRoots[*(int*)pThis] = s;
		return pThis;
	}

	internal static unsafe void fqg(aiw* pThis)
	{
		lock (gcRoots)
			gcRoots.Remove(*(int*)pThis);
		*(int*)pThis = 0;
	}

	/// <summary>
	/// An exception_ptr is two 32-bit words. Nothing here makes a non-null one (no
	/// current_exception or make_exception_ptr), so there is no reference count to adjust: the copy
	/// takes both words and destroy has nothing to release.
	/// </summary>
	internal static unsafe void __ExceptionPtrCopy(void* dest, void* src)
	{
		*(long*)dest = *(long*)src;
	}

	internal static unsafe void __ExceptionPtrDestroy(void* p)
	{
	}
}

namespace c
{
	internal static class ModuleUninitializer
	{
		/// <summary>
		/// Handlers run last-added first when the domain unloads or the process exits, each once.
		/// </summary>
		internal static class _ModuleUninitializer
		{
			private static readonly Stack<EventHandler> handlers = new Stack<EventHandler>();

			internal static void AddHandler(EventHandler handler)
			{
				lock (handlers)
				{
					if (handlers.Count == 0)
					{
						AppDomain.CurrentDomain.DomainUnload += Run;
						AppDomain.CurrentDomain.ProcessExit += Run;
					}
					handlers.Push(handler);
				}
			}

			private static void Run(object sender, EventArgs e)
			{
				while (true)
				{
					EventHandler h;
					lock (handlers)
					{
						if (handlers.Count == 0)
							return;
						h = handlers.Pop();
					}
					h(sender, e);
				}
			}
		}
	}
}
