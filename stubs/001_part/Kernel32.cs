// Stand-in for kernel32 (Windows API): kernel objects behind handles (events, named file mappings),
// critical sections, GetLastError, GetTickCount, RaiseException. Handles are small positive ints,
// multiples of 4 like Windows handles, so they fit the fragment's 32-bit fields; never 0 or -1.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

internal partial class Module1
{
	private const uint WAIT_FAILED = 0xFFFFFFFFu;
	private const uint ERROR_INVALID_HANDLE = 6u;

	private static readonly object handleLock = new object();
	private static readonly Dictionary<int, object> handleTable = new Dictionary<int, object>();
	private static int lastHandle;
	private static readonly Dictionary<string, FileMapping> namedMappings = new Dictionary<string, FileMapping>(StringComparer.Ordinal);
	private static readonly Dictionary<long, FileMapping> mappedViews = new Dictionary<long, FileMapping>();
	private static readonly Dictionary<long, object> criticalSections = new Dictionary<long, object>();

	[ThreadStatic]
	private static uint win32LastError;

	/// <summary>
	/// One block shared by every handle and view of the mapping; it is freed when the last of
	/// them is closed or unmapped.
	/// </summary>
	private sealed unsafe class FileMapping
	{
		internal string Name;
		internal byte* Block;
		internal int Refs;
		internal int Views;
	}

	private sealed class RaisedException : SEHException
	{
		internal RaisedException(uint code, uint flags) : base("Exception 0x" + code.ToString("X8") + " raised (flags " + flags + ")")
		{
			HResult = (int)code;
		}
	}

	private static unsafe void* NewHandle(object o)
	{
		lock (handleLock)
		{
			do
				lastHandle = (lastHandle + 4) & 0x3FFFFFFC;
			while (lastHandle == 0 || handleTable.ContainsKey(lastHandle));
			handleTable[lastHandle] = o;
			return (void*)lastHandle;
		}
	}

	/// <summary>
	/// The object behind a handle, or null with ERROR_INVALID_HANDLE when it is unknown or of
	/// another kind, as Windows answers for both.
	/// </summary>
	private static unsafe T HandleObject<T>(void* h) where T : class
	{
		object o;
		lock (handleLock)
			handleTable.TryGetValue((int)(long)h, out o);
		T t = o as T;
		if (t == null)
			win32LastError = ERROR_INVALID_HANDLE;
		return t;
	}

	private static unsafe void ReleaseMapping(FileMapping m)
	{
		if (--m.Refs != 0)
			return;
		if (m.Name != null)
			namedMappings.Remove(m.Name);
		delete(m.Block);
	}

	internal static uint GetLastError()
	{
		return win32LastError;
	}

	internal static uint GetTickCount()
	{
		return (uint)Environment.TickCount;
	}

	/// <summary>
	/// The event is not looked up by name: the only callers pass none.
	/// </summary>
	internal static unsafe void* CreateEventW(void* lpEventAttributes, int bManualReset, int bInitialState, char* lpName)
	{
		return NewHandle(new EventWaitHandle(bInitialState != 0, bManualReset != 0 ? EventResetMode.ManualReset : EventResetMode.AutoReset));
	}

	internal static unsafe int SetEvent(void* hEvent)
	{
		EventWaitHandle e = HandleObject<EventWaitHandle>(hEvent);
		return e != null && e.Set() ? 1 : 0;
	}

	internal static unsafe int ResetEvent(void* hEvent)
	{
		EventWaitHandle e = HandleObject<EventWaitHandle>(hEvent);
		return e != null && e.Reset() ? 1 : 0;
	}

	/// <summary>
	/// Nothing in the fragment creates a semaphore, so in practice every handle fails here.
	/// </summary>
	internal static unsafe int ReleaseSemaphore(void* hSemaphore, int lReleaseCount, int* lpPreviousCount)
	{
		Semaphore s = HandleObject<Semaphore>(hSemaphore);
		if (s == null)
			return 0;
		try
		{
			int previous = s.Release(lReleaseCount);
			if (lpPreviousCount != null)
				*lpPreviousCount = previous;
			return 1;
		}
		catch (SemaphoreFullException)
		{
			win32LastError = 298u;
			return 0;
		}
	}

	private static int WaitTimeout(uint dwMilliseconds)
	{
		return dwMilliseconds == uint.MaxValue ? Timeout.Infinite : (int)Math.Min(dwMilliseconds, int.MaxValue);
	}

	/// <summary>
	/// WAIT_OBJECT_0 (0), WAIT_TIMEOUT (0x102), or WAIT_FAILED for a handle that is not waitable.
	/// </summary>
	internal static unsafe uint WaitForSingleObject(void* hHandle, uint dwMilliseconds)
	{
		WaitHandle w = HandleObject<WaitHandle>(hHandle);
		if (w == null)
			return WAIT_FAILED;
		return w.WaitOne(WaitTimeout(dwMilliseconds)) ? 0u : 0x102u;
	}

	/// <summary>
	/// The handle array is read as 32-bit entries, the x86 layout the fragment keeps it in. A wait
	/// for any returns the index of the signalled handle; WaitHandle.WaitTimeout is 0x102 as well.
	/// </summary>
	internal static unsafe uint WaitForMultipleObjects(uint nCount, void** lpHandles, int bWaitAll, uint dwMilliseconds)
	{
		if (nCount == 0 || nCount > 64)
		{
			win32LastError = 87u;
			return WAIT_FAILED;
		}
		WaitHandle[] waits = new WaitHandle[nCount];
		for (int i = 0; i < nCount; i++)
			if ((waits[i] = HandleObject<WaitHandle>((void*)((int*)lpHandles)[i])) == null)
				return WAIT_FAILED;
		if (bWaitAll != 0)
			return WaitHandle.WaitAll(waits, WaitTimeout(dwMilliseconds)) ? 0u : 0x102u;
		return (uint)WaitHandle.WaitAny(waits, WaitTimeout(dwMilliseconds));
	}

	internal static unsafe int CloseHandle(void* hObject)
	{
		object o;
		lock (handleLock)
		{
			if (!handleTable.TryGetValue((int)(long)hObject, out o))
			{
				win32LastError = ERROR_INVALID_HANDLE;
				return 0;
			}
			handleTable.Remove((int)(long)hObject);
			if (o is FileMapping m)
				ReleaseMapping(m);
		}
		// An event is not disposed: another thread may still be waiting on it, as Windows allows.
		return 1;
	}

	/// <summary>
	/// Only mappings backed by the paging file (hFile -1) exist here. A second create of a name
	/// returns a new handle to the same block, ignores the size and sets ERROR_ALREADY_EXISTS
	/// (183); a new mapping of size 0 fails with ERROR_INVALID_PARAMETER (87).
	/// </summary>
	internal static unsafe void* CreateFileMappingW(void* hFile, void* lpFileMappingAttributes, uint flProtect, uint dwMaximumSizeHigh, uint dwMaximumSizeLow, char* lpName)
	{
		if ((long)hFile != -1)
		{
			win32LastError = ERROR_INVALID_HANDLE;
			return null;
		}
		string name = lpName == null ? null : new string(lpName);
		lock (handleLock)
		{
			if (name != null && namedMappings.TryGetValue(name, out FileMapping existing))
			{
				existing.Refs++;
				win32LastError = 183u;
				return NewHandle(existing);
			}
			if (dwMaximumSizeLow == 0 || dwMaximumSizeHigh != 0)
			{
				win32LastError = 87u;
				return null;
			}
			FileMapping m = new FileMapping { Name = name, Block = (byte*)@new(dwMaximumSizeLow), Refs = 1 };
			for (uint i = 0; i < dwMaximumSizeLow; i++)
				m.Block[i] = 0;
			if (name != null)
				namedMappings[name] = m;
			win32LastError = 0;
			return NewHandle(m);
		}
	}

	/// <summary>
	/// Every view is the whole block from offset 0, the only form the fragment maps.
	/// </summary>
	internal static unsafe void* MapViewOfFile(void* hFileMappingObject, uint dwDesiredAccess, uint dwFileOffsetHigh, uint dwFileOffsetLow, uint dwNumberOfBytesToMap)
	{
		FileMapping m = HandleObject<FileMapping>(hFileMappingObject);
		if (m == null)
			return null;
		lock (handleLock)
		{
			m.Refs++;
			m.Views++;
			mappedViews[(long)m.Block] = m;
		}
		return m.Block;
	}

	internal static unsafe int UnmapViewOfFile(void* lpBaseAddress)
	{
		lock (handleLock)
		{
			if (!mappedViews.TryGetValue((long)lpBaseAddress, out FileMapping m))
			{
				win32LastError = 487u;
				return 0;
			}
			if (--m.Views == 0)
				mappedViews.Remove((long)lpBaseAddress);
			ReleaseMapping(m);
		}
		return 1;
	}

	/// <summary>
	/// Nothing in the fragment creates a thread, so no handle names one and both calls fail as
	/// Windows does for a handle that is not a thread.
	/// </summary>
	internal static unsafe uint ResumeThread(void* hThread)
	{
		win32LastError = ERROR_INVALID_HANDLE;
		return uint.MaxValue;
	}

	internal static unsafe uint SuspendThread(void* hThread)
	{
		win32LastError = ERROR_INVALID_HANDLE;
		return uint.MaxValue;
	}

	/// <summary>
	/// A Monitor per 24-byte CRITICAL_SECTION address; like a critical section it is re-entrant
	/// on the owning thread.
	/// </summary>
	private static unsafe object CriticalSectionLock(_RTL_CRITICAL_SECTION* cs)
	{
		lock (criticalSections)
		{
			if (!criticalSections.TryGetValue((long)cs, out object o))
				criticalSections[(long)cs] = o = new object();
			return o;
		}
	}

	internal static unsafe void EnterCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection)
	{
		Monitor.Enter(CriticalSectionLock(lpCriticalSection));
	}

	internal static unsafe void LeaveCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection)
	{
		Monitor.Exit(CriticalSectionLock(lpCriticalSection));
	}

	internal static unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection)
	{
		lock (criticalSections)
			criticalSections.Remove((long)lpCriticalSection);
	}

	/// <summary>
	/// A managed exception stands for the SEH exception; its HResult and ErrorCode carry the code.
	/// The arguments are not kept: the only caller passes none.
	/// </summary>
	internal static unsafe void RaiseException(uint dwExceptionCode, uint dwExceptionFlags, uint nNumberOfArguments, uint* lpArguments)
	{
		throw new RaisedException(dwExceptionCode, dwExceptionFlags);
	}
}
