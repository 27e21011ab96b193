// A plain stand-in for the LabVIEW Run-Time Engine's .NET interop library, with only the members that
// src/InteropAssembly.cs calls. It runs no real VI: its ViPraAna.vi reads the text of the file whose path
// is on terminal 11 and puts that text on terminal 3; a file that can't be read makes the VI fail.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
namespace NationalInstruments.LabVIEW.Interop
{
    /// <summary>
    /// The record at dsPtr: a handle to the data space, the VI's terminal values by terminal number.
    /// </summary>
    public struct EntryPointDSRec
    {
        public IntPtr DataSpace;
    }

    public sealed class LVRuntime
    {
        private readonly string[] entryPointNames;
        public IntPtr LVClientPtr { get; }
        public LVRuntime(string[] entryPointNames, string assemblyLocation, string version)
        {
            this.entryPointNames = entryPointNames;
            LVClientPtr = GCHandle.ToIntPtr(GCHandle.Alloc(this)); // Leads back to this runtime object.
        }
        /// <summary>
        /// Whether the entry point names ViPraAna.vi, the one VI that the stand-in runs.
        /// </summary>
        private static bool RunsVI(int entryPoint, IntPtr client)
        {
            string[] names = ((LVRuntime)GCHandle.FromIntPtr(client).Target).entryPointNames;
            return entryPoint >= 0 && entryPoint < names.Length && names[entryPoint] == "ViPraAna.vi";
        }
        private static GCHandle DataSpaceHandle(IntPtr dsPtr)
        {
            return GCHandle.FromIntPtr(Marshal.PtrToStructure<EntryPointDSRec>(dsPtr).DataSpace);
        }
        internal static Dictionary<int, object> DataSpace(IntPtr dsPtr)
        {
            return (Dictionary<int, object>)DataSpaceHandle(dsPtr).Target;
        }
        public static int ReserveEntryPointDataSpaceFunc(int entryPoint, IntPtr client, IntPtr dsPtr)
        {
            if (!RunsVI(entryPoint, client))
                return 1;
            EntryPointDSRec rec = new EntryPointDSRec { DataSpace = GCHandle.ToIntPtr(GCHandle.Alloc(new Dictionary<int, object>())) };
            Marshal.StructureToPtr(rec, dsPtr, false);
            return 0;
        }
        public static int CallVIFromDllFunc(int entryPoint, IntPtr client, IntPtr dsPtr)
        {
            if (!RunsVI(entryPoint, client))
                return 1;
            Dictionary<int, object> terminals = DataSpace(dsPtr);
            try
            {
                terminals[3] = System.IO.File.ReadAllText((string)terminals[11]); // ViPraAna.vi: path in, file's text out.
            }
            catch (Exception)
            {
                return 1;
            }
            return 0;
        }
        public static int ReleaseEntryPointDataSpaceFunc(int entryPoint, IntPtr client, IntPtr dsPtr)
        {
            DataSpaceHandle(dsPtr).Free();
            Marshal.StructureToPtr(new EntryPointDSRec(), dsPtr, false);
            return 0;
        }
        public void throwMissingDependencyException()
        {
            throw new VIAssemblyException("The run-time has no VI to run at this entry point.");
        }
    }

    public static class DataMarshal
    {
        public static void MarshalInputString(IntPtr dsPtr, string value, int terminal)
        {
            LVRuntime.DataSpace(dsPtr)[terminal] = value;
        }
        public static string MarshalOutputString(IntPtr dsPtr, int terminal)
        {
            return (string)LVRuntime.DataSpace(dsPtr)[terminal];
        }
        public static void ReleaseDotNetCookies(List<int> cookies)
        {
            cookies.Clear();
        }
    }

    public class VIAssemblyException : Exception
    {
        public VIAssemblyException(string message) : base(message)
        {
        }
    }

    public static class Exceptionstrings
    {
        public static string FailedinCopyDefForLVDLL => "The VI failed to run.";
    }
}
