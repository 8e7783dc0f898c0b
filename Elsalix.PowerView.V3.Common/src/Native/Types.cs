/*
 * Loads a native XML converter library chosen by the version number at the start of a binary
 * recording file, and calls its exports through marshalled delegates. For each operation
 * NativeFacade asks NativeXmlWrapperFactory for a wrapper. The factory reads the version, loads
 * the matching 32- or 64-bit library through DllAddressProvider, and picks NativeXmlWrapperV1 for
 * versions 1 to 5 or NativeXmlWrapperV2 otherwise. The wrapper looks up the export by name and
 * invokes it. The facade then closes the handle held by the factory's DllAddressProvider, so the
 * library is loaded and freed again on every facade call.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Text;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.V3.Common.Native.Base;
using Microsoft.Win32.SafeHandles;

namespace Elsalix.PowerView.V3.Common.Native
{
	/// <summary>
	/// Owns a module handle from LoadLibrary. Zero or -1 counts as invalid, and closing or
	/// finalizing the handle frees the module through FreeLibrary.
	/// </summary>
	[SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode=true)]
	public sealed class SafeLibraryHandle : SafeHandleZeroOrMinusOneIsInvalid
	{
		/// <summary>
		/// Parameterless so the interop marshaller can create the handle when a native call returns
		/// one; passing true marks the handle as owned, so ReleaseHandle runs.
		/// </summary>
		private SafeLibraryHandle() : base(true)
		{
		}

		protected override bool ReleaseHandle()
		{
			return Kernel32Methods.FreeLibrary(handle);
		}
	}

	public class BinaryFileInfo
	{
		/// <summary>
		/// Reads the first four bytes as a little-endian Int32 and returns its decimal text; a file
		/// shorter than four bytes makes ReadInt32 throw.
		/// </summary>
		public string GetFileVersion(string binaryPath)
		{
			string result;
			using (var binaryReader = new BinaryReader(File.Open(binaryPath, FileMode.Open, FileAccess.Read)))
			{
				result = binaryReader.ReadInt32().ToString();
			}
			return result;
		}
	}

	public class DefaultDllPathResolver : IDllPathResolver
	{
		private const string DllRootName = "NativeXmlConverter";
		private const string DllPathRoot = "Xml";

		public string Get(string fileVersion)
		{
			// Pointer size picks the build that matches the process: 4 bytes means a 32-bit
			// process.
			var s = IntPtr.Size == 4 ? "32" : "64";
			
			var dllName = Path.ChangeExtension(DllRootName + s, "dll");

			// For a 64-bit process and version 3, this is the assembly folder, then Xml, then 3,
			// then NativeXmlConverter64.dll.
			var dllPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), DllPathRoot, fileVersion, dllName);

			// When the assembly location is a full path, dllPath is rooted, so Path.Combine
			// discards the Xml and version parts placed before it and returns dllPath.
			return Path.Combine(DllPathRoot, fileVersion, dllPath);
		}
	}

	public class DllAddressProvider
	{
		private readonly IDllPathResolver _pathResolver;
		private readonly string _strVersion;
		/// <summary>
		/// Null until TryInitializeAddress runs, and replaced by each later call to it.
		/// </summary>
		public SafeLibraryHandle DllAddress { get; private set; }

		public DllAddressProvider(IDllPathResolver pathResolver, string strVersion)
		{
			_pathResolver = pathResolver;
			_strVersion = strVersion;
		}

		/// <summary>
		/// False when the library could not be loaded (LoadLibrary gives an invalid handle, not null).
		/// </summary>
		public bool TryInitializeAddress()
		{
			DllAddress = Kernel32Methods.LoadLibrary(_pathResolver.Get(_strVersion));

			return DllAddress != null && !DllAddress.IsInvalid;
		}

		public bool TryDisposeDll()
		{
			// DllAddress must first be set by TryInitializeAddress. Closing releases the module
			// through SafeLibraryHandle, a handle that is already closed is left alone, and the
			// result is true in every case.
			if (!DllAddress.IsClosed)
			{
				DllAddress.Close();
			}
			
			return true;
		}
	}

	public class NativeXmlWrapperFactory
	{
		private readonly IDllPathResolver _pathResolver;
		/// <summary>
		/// Replaced on every Get, so it refers to the library loaded for the most recent wrapper;
		/// callers use it to free that library afterwards.
		/// </summary>
		public DllAddressProvider DllAddressProvider { get; private set; }
		public string FileName { get; private set; }

		public NativeXmlWrapperFactory(string fileName) : 
			this(fileName, new DefaultDllPathResolver()) { }

		public NativeXmlWrapperFactory(string fileName, IDllPathResolver pathResolver)
		{
			_pathResolver = pathResolver;
			FileName = fileName;
		}

		/// <summary>
		/// Any failure while reading the version, parsing it or loading the library is logged and
		/// rethrown to the caller.
		/// </summary>
		public INativeXmlWrapper Get()
		{
			// Converter to be used depends on file version 
			try
			{
				string fileVersion = new BinaryFileInfo().GetFileVersion(this.FileName);
				
				int actualFileVersion = int.Parse(fileVersion);

				DllAddressProvider = new DllAddressProvider(_pathResolver, fileVersion);
				DllAddressProvider.TryInitializeAddress();

				// Versions 1 to 5 use the older export set; 0, negative numbers and anything above
				// 5 use V2.
				if (actualFileVersion >= 1 && actualFileVersion <= 5)
				{
					return new NativeXmlWrapperV1(this.DllAddressProvider.DllAddress);
				}
				else
				{
					return new NativeXmlWrapperV2(this.DllAddressProvider.DllAddress);
				}
			}
			catch (Exception)
			{
				Log.WriteLine($"Possible download interrupt occured");
				throw;
			}
		}
	}

	/// <summary>
	/// Wrapper for libraries that export only record info and whole-file conversion; the per-part
	/// and in-RAM operations fall back to whole-file conversion or return empty results.
	/// </summary>
	public class NativeXmlWrapperV1 : INativeXmlWrapper
	{
		private readonly SafeLibraryHandle _moduleAddress;

		public NativeXmlWrapperV1(SafeLibraryHandle moduleAddress)
		{
			_moduleAddress = moduleAddress;
		}

		public string GetRecordInfo(string fileName)
		{
			// The native call writes the record info into this buffer, and its capacity of 384
			// characters sets the space it is given.
			StringBuilder info = new StringBuilder(384);
			
			var NativeGetRecordInfoProcesss = 
				Kernel32Methods.GetProcAddress(_moduleAddress, "NativeXmlConverterGetRecordInfo");
			
			var convertByProcess = 
				(NativeGetRecordInfo) Marshal.GetDelegateForFunctionPointer(NativeGetRecordInfoProcesss, typeof(NativeGetRecordInfo));
			convertByProcess(fileName, info);
			
			return info.ToString();
		}

		/// <summary>
		/// Both delegates use the C calling convention and pass strings as ANSI, and each must
		/// match the signature of the export looked up for it.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi, SetLastError = false)]
		private delegate void NativeConvert(
			[MarshalAs(UnmanagedType.LPStr, SizeConst = 256)] string fileName,
			[MarshalAs(UnmanagedType.LPStr, SizeConst = 260)] string targetFileName);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi, SetLastError = false)]
		private delegate void NativeGetRecordInfo(
			[MarshalAs(UnmanagedType.LPStr, SizeConst = 256)] string fileName,
			[MarshalAs(UnmanagedType.LPStr, SizeConst = 260)] StringBuilder infoString);

		public uint GetNumberOfRecords(string fileName)
		{
			// not needed for v1
			return 0;
		}

		/// <summary>
		/// The record range is ignored: progress is reported once as 0, then the whole file is
		/// converted.
		/// </summary>
		public void ConvertPerPartes(string fileName, string destinationPathName, uint firstRecord, uint lastRecord, Func<float, int> signalProgressMethod)
		{
			signalProgressMethod(0);
			Convert(fileName, destinationPathName);
		}

		public void Convert(string fileName, string destinationPathName, Func<float, int> signalProgressMethod)
		{
			// Progress is reported once as 0 before the conversion, and no further progress
			// follows.
			signalProgressMethod(0);
			Convert(fileName, destinationPathName);
		}

		public void Convert(string sourceFileName, string targetFileName)
		{
			var nativeConvertProcs = 
				Kernel32Methods.GetProcAddress(_moduleAddress, "NativeXmlConverterConvert");
			
			var convertByProc = 
				(NativeConvert) Marshal.GetDelegateForFunctionPointer(nativeConvertProcs, typeof(NativeConvert));
			
			convertByProc(sourceFileName, targetFileName);
		}

		public StringBuilder PrepareConvertingGeneralInRam(uint firstRecordIndex)
		{
			// not needed for v1
			return new StringBuilder();
		}

		public string StartGeneralInRamConversion(StringBuilder buffer, uint numberOfRecords, string binaryFileName)
		{
			return string.Empty;
		}
	}


	/// <summary>
	/// Wrapper for libraries that also export record counting, per-part conversion with progress
	/// callbacks and a two-step in-RAM conversion.
	/// </summary>
	public class NativeXmlWrapperV2 : INativeXmlWrapper
	{
		private readonly SafeLibraryHandle _moduleAddress;

		public NativeXmlWrapperV2(SafeLibraryHandle moduleAddress)
		{
			_moduleAddress = moduleAddress;
		}

		public string StartGeneralInRamConversion(
				StringBuilder buffer, 
				uint numberOfRecords, 
				string binaryFileName)
		{
			StringBuilder result = new StringBuilder();
			// The native call receives the buffer from PrepareConvertingGeneralInRam, the record
			// count and the binary file path, and whatever it writes into result is returned as
			// text.
			var converter = CreateDelegate<NativeXmlConverterConvertGenRecToRAM>("NativeXmlConverterConvertGenRecToRAM");
			converter(buffer, numberOfRecords, result, binaryFileName);
			return result.ToString();
		}

		public StringBuilder PrepareConvertingGeneralInRam(uint firstRecordIndex)
		{
			// The native call receives firstRecordIndex and returns the buffer that
			// StartGeneralInRamConversion takes next.
			var converter = CreateDelegate<NativeXmlConverterCreateBufGenRecToRAM>("NativeXmlConverterCreateBufGenRecToRAM");
			return converter(firstRecordIndex);
		}

		public string GetRecordInfo(string fileName)
		{
			StringBuilder info = new StringBuilder(384);
			var converter = CreateDelegate<NativeGetRecordInfo>("NativeXmlConverterGetRecordInfo");
			converter(fileName, info);
			return info.ToString();
		}

		public uint GetNumberOfRecords(string fileName)
		{
			var converter = CreateDelegate<NativeXmlConverterGetNumberOfRecords>("NativeXmlConverterGetNumberOfRecords");
			return converter(fileName);
		}

		public void ConvertPerPartes(string fileName, string destinationPathName, uint firstRecord, uint lastRecord, Func<float, int> signalProgressMethod)
		{
			var converter = CreateDelegate<NativeConvertPerPartes>("NativeXmlConverterConvertPerPartes");
			// Progress is wrapped in the private SignalProgressMethod delegate because a generic
			// Func cannot be marshalled as a native function pointer.
			converter(fileName, destinationPathName, firstRecord, lastRecord, (val) => signalProgressMethod(val));
		}

		/// <summary>
		/// Failures are logged and rethrown to the caller.
		/// </summary>
		public void Convert(string fileName, string destinationPathName, Func<float, int> signalProgressMethod)
		{
			try
			{
			var converter = CreateDelegate<NativeConvert>("NativeXmlConverterConvert");
				converter(fileName, destinationPathName, (val) => signalProgressMethod(val));
			}
			catch (Exception ex)
			{
				Log.WriteLine(string.Format("Exception occured. Filename {0}. {1}", fileName, ex.ToString()));
				throw;
			}
		}

		/// <summary>
		/// Binds an export to a delegate type by name; a missing export, reported as a zero
		/// address, throws a plain Exception instead of yielding a null delegate.
		/// </summary>
		private T CreateDelegate<T>(string procName) where T : class
		{
			var nativeConvertProcs = Kernel32Methods.GetProcAddress(_moduleAddress, procName);

			if (nativeConvertProcs != IntPtr.Zero) 
				return (T)(object) Marshal.GetDelegateForFunctionPointer(nativeConvertProcs, typeof(T));
			else 
				throw new Exception();
		}

		/// <summary>
		/// Native signatures, each matching the export looked up under the same name, with the C
		/// calling convention and ANSI strings.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi, SetLastError = false)]
		private delegate void NativeConvert(
			[MarshalAs(UnmanagedType.LPStr, SizeConst = 256)] string fileName,
			[MarshalAs(UnmanagedType.LPStr, SizeConst = 260)] string targetFileName,
			[MarshalAs(UnmanagedType.FunctionPtr, SizeConst = 1)] SignalProgressMethod signalProgressMethod);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi, SetLastError = false)]
		private delegate void NativeConvertPerPartes(
			[MarshalAs(UnmanagedType.LPStr, SizeConst = 256)] string fileName,
			[MarshalAs(UnmanagedType.LPStr, SizeConst = 260)] string destinationPathName,
			uint firstRecord,
			uint lastRecord,
			[MarshalAs(UnmanagedType.FunctionPtr, SizeConst = 1)] SignalProgressMethod signalProgressMethod);
		
		[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi, SetLastError = false)]
		private delegate void NativeGetRecordInfo(
			[MarshalAs(UnmanagedType.LPStr, SizeConst = 256)] string fileName,
			[MarshalAs(UnmanagedType.LPStr, SizeConst = 260)] StringBuilder infoString);
		
		[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi, SetLastError = false)]
		private delegate void NativeXmlConverterConvertGenRecToRAM(
				[MarshalAs(UnmanagedType.LPStr)] StringBuilder buffer,
				uint numberOfRecords,
				[MarshalAs(UnmanagedType.LPStr)] StringBuilder result,
				[MarshalAs(UnmanagedType.LPStr)] string binaryFilePath);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi, SetLastError = false)]
		[return: MarshalAs(UnmanagedType.LPStr)]
		private delegate StringBuilder NativeXmlConverterCreateBufGenRecToRAM(uint firstRecordIndex);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi, SetLastError = false)]
		private delegate uint NativeXmlConverterGetNumberOfRecords(
				[MarshalAs(UnmanagedType.LPStr)] string fileName);

		public void Convert(string sourceFileName, string targetFileName)
		{
			// The progress callback ignores the value and returns 0, for callers that do not track
			// progress.
			Convert(sourceFileName, targetFileName, (float f) => 0);
		}

		/// <summary>
		/// Callback type handed to native code for progress; it receives a float and returns an
		/// int.
		/// </summary>
		private delegate int SignalProgressMethod(float value);
	}

	/// <summary>
	/// Every method builds a new wrapper through the factory, which loads the library, and after
	/// the native call it closes that library through the factory's DllAddressProvider.
	/// </summary>
	public class NativeFacade
	{
		private readonly NativeXmlWrapperFactory _nativeXmlWrapperFactory;

		public NativeFacade(string sourceBinaryFile) : 
			this(new NativeXmlWrapperFactory(sourceBinaryFile)) { }

		public NativeFacade(NativeXmlWrapperFactory nativeXmlWrapperFactory)
		{
			_nativeXmlWrapperFactory = nativeXmlWrapperFactory;
		}

		public string GetRecordInfo()
		{
			// The file name passed on is the same one whose version chose the library.
			var info = _nativeXmlWrapperFactory.Get().GetRecordInfo(_nativeXmlWrapperFactory.FileName);
			_nativeXmlWrapperFactory.DllAddressProvider.TryDisposeDll();
			return info;
		}

		public uint GetNumberOfRecords()
		{
			var numberOfRecords = _nativeXmlWrapperFactory.Get().GetNumberOfRecords(_nativeXmlWrapperFactory.FileName);
			_nativeXmlWrapperFactory.DllAddressProvider.TryDisposeDll();
			return numberOfRecords;
		}

		public void ConvertPerPartes(string destinationPathName, uint firstRecord, uint lastRecord, Func<float, int> signalProgressMethod)
		{
			_nativeXmlWrapperFactory.Get().ConvertPerPartes(_nativeXmlWrapperFactory.FileName, destinationPathName, firstRecord, lastRecord, signalProgressMethod);
			_nativeXmlWrapperFactory.DllAddressProvider.TryDisposeDll();
		}

		public void Convert(string targetFileName, Func<float, int> signalProgressMethod)
		{
			_nativeXmlWrapperFactory.Get().Convert(_nativeXmlWrapperFactory.FileName, targetFileName, signalProgressMethod);
			_nativeXmlWrapperFactory.DllAddressProvider.TryDisposeDll();
		}

		public void Convert(string targetFileName)
		{
			try
			{
				_nativeXmlWrapperFactory.Get().Convert(_nativeXmlWrapperFactory.FileName, targetFileName);
			}
			catch (Exception ex)
			{
				Log.WriteException(this, ex);
				throw;
			}
			finally
			{
				// Runs on success and on failure alike. The null check covers Get failing before
				// any DllAddressProvider was created, such as when the file cannot be read.
				_nativeXmlWrapperFactory.DllAddressProvider?.TryDisposeDll();
			}
		}

		public string ConvertInRam(uint firstRecordIndex, uint numberOfRecords)
		{
			var wrapper = _nativeXmlWrapperFactory.Get();
			// Both steps run on one wrapper and one loaded library, which is freed only after the
			// second step has used the buffer from the first.
			var buffer = wrapper.PrepareConvertingGeneralInRam(firstRecordIndex);
			var result = wrapper.StartGeneralInRamConversion(buffer, numberOfRecords, _nativeXmlWrapperFactory.FileName);
			_nativeXmlWrapperFactory.DllAddressProvider.TryDisposeDll();
			return result;
		}
	}
}
