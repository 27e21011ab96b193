using System;
using System.Collections.Generic;
using System.Linq;
namespace InteropAssembly
{
/// <summary>
/// An assembly class that wraps vis added from the list of Exported VIs in the proj file.
/// </summary>
    internal sealed class LvClient
    {
        /// <summary>
        /// The position of each name in this array is the entry point index passed as the first
        /// argument of the runtime calls, so reordering or inserting names changes which routine
        /// index 0 selects.
        /// </summary>
        internal static string[] EPointNames = { "ViPraAna.vi"}; // Static strings which contains the Entry points of the DLL

        internal static NationalInstruments.LabVIEW.Interop.LVRuntime LVRuntimeInst; //static object of the helper class LVRuntime
        internal static IntPtr LVClient; // Static member for storing the LV RTE Runtime client pointer
        private LvClient()
        {
        }
        /// <summary>
        /// This runs once per application domain, before first use. If it throws, every later use
        /// of LvClient fails with a TypeInitializationException.
        /// </summary>
        static LvClient()
        {
            // The runtime is given this assembly's own file location, so it is resolved from
            // wherever the assembly is loaded.
            LVRuntimeInst = new NationalInstruments.LabVIEW.Interop.LVRuntime(EPointNames, System.Reflection.Assembly.GetAssembly(typeof(LvClient)).Location, "16.0");
            LVClient = LVRuntimeInst.LVClientPtr;
        }
        internal static System.Resources.ResourceManager StringResource = new System.Resources.ResourceManager("NationalInstruments.LabVIEW.Interop.Exceptionstrings", typeof(NationalInstruments.LabVIEW.Interop.Exceptionstrings).Assembly); // Resource file which contains the generated code fragment strings for this particular wrapper class.
    }

    internal sealed class ArrayMarshalMethods
    {
    }
    public sealed class LabVIEWExports
    {
        /// <summary>
        /// A method to wrap ViPraAna.vi.
        /// </summary>
        /// <param name="path">Data type in vi: S-String, Terminal: IN</param>
        /// <returns>Data type in vi: S-String, Terminal: OUT</returns>
        public static string ViPraAna(string path)
        {
            int err = 0;
            IntPtr dsPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(NationalInstruments.LabVIEW.Interop.EntryPointDSRec))); // Allocate memory for storing the datspace pointer and related info needed by the runtime.
            // The data space must be reserved before any parameter is marshalled into dsPtr.
            err = NationalInstruments.LabVIEW.Interop.LVRuntime.ReserveEntryPointDataSpaceFunc(0, LvClient.LVClient, dsPtr); // Specify the Entry Point to which the data space needs to be allocated. Here 0 indicates the 0th index(which is ViPraAna.vi) in the entrypoints array.
            if (err != 0) // In case the runtime does not have required files to execute, this API throws an exception. Generally pertaining to the internal state of the runtime.
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(dsPtr); // No data space was reserved; free its pointer before throwing.
                LvClient.LVRuntimeInst.throwMissingDependencyException();
            }
            string vReturn; //Return variable for the wrapper.
            List<int> dotNetCookiesList = new List<int>(); // Container list used for storing temperory variables generated while marshalling.
            
             // Parameter with terminal:IN
            NationalInstruments.LabVIEW.Interop.DataMarshal.MarshalInputString(dsPtr, path, 11);
            // This runs only after the input string has been written into the data space.
            err = NationalInstruments.LabVIEW.Interop.LVRuntime.CallVIFromDllFunc(0, LvClient.LVClient, dsPtr); // Call the VI with parameters pertaining to datspace pointer, Entry point number(0).
            if (err != 0)
            {
                NationalInstruments.LabVIEW.Interop.LVRuntime.ReleaseEntryPointDataSpaceFunc(0, LvClient.LVClient, dsPtr); // Release the data space and its pointer before throwing, as on success.
                System.Runtime.InteropServices.Marshal.FreeHGlobal(dsPtr);
                throw new NationalInstruments.LabVIEW.Interop.VIAssemblyException(NationalInstruments.LabVIEW.Interop.Exceptionstrings.FailedinCopyDefForLVDLL); // Generic Exception - Check if code fragments are maintained and regenerated after changing the signature of the VI.
            }
            
             // Parameter with terminal: OUT.
             vReturn = NationalInstruments.LabVIEW.Interop.DataMarshal.MarshalOutputString(dsPtr, 3);
            NationalInstruments.LabVIEW.Interop.DataMarshal.ReleaseDotNetCookies(dotNetCookiesList); // Release memory allocated while marshalling the variables.
            err = NationalInstruments.LabVIEW.Interop.LVRuntime.ReleaseEntryPointDataSpaceFunc(0, LvClient.LVClient, dsPtr); // Release the data space memory for the said Entry Point, here 0 refers to the 0th index(which is ViPraAna.vi) in the EntryPoints array.
            
            // This comes last because the runtime still uses dsPtr in the release call above.
            System.Runtime.InteropServices.Marshal.FreeHGlobal(dsPtr); // Free the memory which stored the dataspace ptr.

             return vReturn;
        }

    }
}
