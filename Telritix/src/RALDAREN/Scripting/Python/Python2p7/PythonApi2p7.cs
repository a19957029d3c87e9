/*
 * Declares P/Invoke bindings to the CPython 2.7 C API exported by python27.dll, plus array helpers
 * exported by adipy27.dll. Every Python object, C string and buffer crosses as a raw IntPtr.
 * Callers must therefore marshal names and text to null-terminated native memory themselves. They
 * must also balance reference counts with Py_IncRef and Py_DecRef according to each function's
 * ownership rule. Most functions report failure by returning null or -1 and setting the Python
 * error indicator, which callers read through PyErr_Occurred and PyErr_Fetch. Py_Initialize or
 * Py_InitializeEx must run before any other interpreter call.
 */
using System;
using System.Runtime.InteropServices;

namespace RALDAREN.Scripting.Python.Python2p7
{
	/// <summary>
	/// Only three members do more than forward to a native export: PyObject_DelAttr,
	/// PyObject_DelAttrString and Py_GetVersion. They call private externs that are bound to a
	/// different EntryPoint.
	/// </summary>
	internal static class PythonApi2p7
	{
		/// <summary>
		/// Runs the source text in a null-terminated char buffer in the __main__ namespace. It
		/// returns 0 on success, or -1 if an exception was raised; in that case the traceback is
		/// printed and no error state is left for PyErr_Fetch.
		/// </summary>
		[DllImport("python27.dll")]
		public static extern int PyRun_SimpleString(IntPtr command);
		/// <summary>
		/// Py_IncRef and Py_DecRef are the function forms of the X-macros, so passing IntPtr.Zero
		/// is a no-op rather than a crash.
		/// </summary>
		[DllImport("python27.dll")]
		public static extern void Py_IncRef(IntPtr o);
		[DllImport("python27.dll")]
		public static extern void Py_DecRef(IntPtr o);

		[DllImport("python27.dll")]
		public static extern IntPtr PyErr_Occurred();
		[DllImport("python27.dll")]
		public static extern void PyErr_Clear();
		/// <summary>
		/// The three refs receive new references that the caller then owns. Any of them may come
		/// back as IntPtr.Zero. The call clears the error indicator, so fetch before calling
		/// PyErr_Clear or running further Python code.
		/// </summary>
		[DllImport("python27.dll")]
		public static extern void PyErr_Fetch(ref IntPtr ptype, ref IntPtr pvalue, ref IntPtr ptraceback);
		
		[DllImport("python27.dll")]
		public static extern IntPtr PyImport_ImportModule(IntPtr name);
		[DllImport("python27.dll")]
		public static extern IntPtr PyImport_ImportModuleEx(IntPtr name, IntPtr globals, IntPtr locals, IntPtr fromlist);
		[DllImport("python27.dll")]
		public static extern IntPtr PyImport_Import(IntPtr name);
		[DllImport("python27.dll")]
		public static extern IntPtr PyImport_ReloadModule(IntPtr m);
		[DllImport("python27.dll")]
		public static extern IntPtr PyImport_AddModule(IntPtr name);
		[DllImport("python27.dll")]
		public static extern IntPtr PyImport_GetModuleDict();
		
		/// <summary>
		/// Returns 1 or 0 and never raises; any exception during the lookup is swallowed and counts
		/// as 0.
		/// </summary>
		[DllImport("python27.dll")]
		public static extern int PyObject_HasAttr(IntPtr o, IntPtr attr_name);
		/// <summary>
		/// The String variants take a char* name instead of a Python string object.
		/// </summary>
		[DllImport("python27.dll")]
		public static extern int PyObject_HasAttrString(IntPtr o, IntPtr attr_name);
		[DllImport("python27.dll")]
		public static extern IntPtr PyObject_GetAttr(IntPtr o, IntPtr attr_name);
		[DllImport("python27.dll")]
		public static extern IntPtr PyObject_GetAttrString(IntPtr o, IntPtr attr_name);
		[DllImport("python27.dll")]
		public static extern int PyObject_SetAttr(IntPtr o, IntPtr attr_name, IntPtr v);
		[DllImport("python27.dll")]
		public static extern int PyObject_SetAttrString(IntPtr o, IntPtr attr_name, IntPtr v);
		/// <summary>
		/// The C API defines attribute deletion as a macro over SetAttr with a NULL value, so this
		/// private extern binds to PyObject_SetAttr and the wrapper passes IntPtr.Zero.
		/// </summary>
		[DllImport("python27.dll", EntryPoint = "PyObject_SetAttr")]
		static extern int _PyObject_DelAttr(IntPtr o, IntPtr attr_name, IntPtr v);
		public static IntPtr PyObject_DelAttr(IntPtr o, IntPtr attr_name)
		{
			// The int status is wrapped as an IntPtr holding that number. Success, 0, becomes
			// IntPtr.Zero and failure, -1, becomes IntPtr(-1).
			return new IntPtr(_PyObject_DelAttr(o, attr_name, IntPtr.Zero));
		}
		[DllImport("python27.dll", EntryPoint = "PyObject_SetAttrString")]
		static extern int _PyObject_DelAttrString(IntPtr o, IntPtr attr_name, IntPtr v);
		/// <summary>
		/// Same NULL-value trick on PyObject_SetAttrString, but here the status stays an int.
		/// </summary>
		public static int PyObject_DelAttrString(IntPtr o, IntPtr attr_name)
		{
			return _PyObject_DelAttrString(o, attr_name, IntPtr.Zero);
		}
		[DllImport("python27.dll")]
		public static extern IntPtr PyObject_Str(IntPtr o);
		
		[DllImport("python27.dll")]
		public static extern int PyCallable_Check(IntPtr o);
		/// <summary>
		/// args must be a tuple, or IntPtr.Zero for a call with no arguments. The result is a new
		/// reference, or null on exception.
		/// </summary>
		[DllImport("python27.dll")]
		public static extern IntPtr PyObject_CallObject(IntPtr callable_object, IntPtr args);
		[DllImport("python27.dll")]
		public static extern IntPtr PyObject_Type(IntPtr o);
		[DllImport("python27.dll")]
		public static extern IntPtr PyObject_Dir(IntPtr o);
		
		[DllImport("python27.dll")]
		public static extern int PySequence_Size(IntPtr o);
		[DllImport("python27.dll")]
		public static extern IntPtr PySequence_GetItem(IntPtr o, int i);
		[DllImport("python27.dll")]
		public static extern int PySequence_SetItem(IntPtr o, int i, IntPtr v);
		[DllImport("python27.dll")]
		public static extern int PySequence_DelItem(IntPtr o, int i);
		[DllImport("python27.dll")]
		public static extern int PySequence_Contains(IntPtr o, IntPtr value);
		[DllImport("python27.dll")]
		public static extern int PySequence_Index(IntPtr o, IntPtr value);
		[DllImport("python27.dll")]
		public static extern IntPtr PySequence_GetSlice(IntPtr o, int i1, int i2);
		[DllImport("python27.dll")]
		public static extern int PySequence_SetSlice(IntPtr o, int i1, int i2, IntPtr v);
		[DllImport("python27.dll")]
		public static extern IntPtr PySequence_List(IntPtr o);
		[DllImport("python27.dll")]
		public static extern IntPtr PySequence_Tuple(IntPtr o);
		
		/// <summary>
		/// C long is 32 bits on Windows, so int matches the native signature there.
		/// </summary>
		[DllImport("python27.dll")]
		public static extern IntPtr PyInt_FromLong(int ival);
		/// <summary>
		/// Returns -1 both for the value -1 and on error, so check PyErr_Occurred to tell them
		/// apart.
		/// </summary>
		[DllImport("python27.dll")]
		public static extern int PyInt_AsLong(IntPtr o);
		
		[DllImport("python27.dll")]
		public static extern IntPtr PyFloat_FromDouble(double v);
		[DllImport("python27.dll")]
		public static extern double PyFloat_AsDouble(IntPtr pyfloat);
		
		[DllImport("python27.dll")]
		public static extern IntPtr PyString_FromString(IntPtr v);
		/// <summary>
		/// The returned char* points into the string object's own buffer. It must not be freed and
		/// is valid only while the object lives.
		/// </summary>
		[DllImport("python27.dll")]
		public static extern IntPtr PyString_AsString(IntPtr str);
		
		[DllImport("python27.dll")]
		public static extern IntPtr PyTuple_New(int len);
		[DllImport("python27.dll")]
		public static extern int PyTuple_Size(IntPtr p);
		/// <summary>
		/// Returns a borrowed reference; Py_IncRef it before keeping it past the tuple's lifetime.
		/// </summary>
		[DllImport("python27.dll")]
		public static extern IntPtr PyTuple_GetItem(IntPtr p, int pos);
		/// <summary>
		/// Steals the reference to o even on failure, so the caller must not Py_DecRef it
		/// afterwards.
		/// </summary>
		[DllImport("python27.dll")]
		public static extern int PyTuple_SetItem(IntPtr p, int pos, IntPtr o);
		[DllImport("python27.dll")]
		public static extern IntPtr PyTuple_GetSlice(IntPtr p, int low, int high);
		
		[DllImport("python27.dll")]
		public static extern IntPtr PyList_New(int len);
		[DllImport("python27.dll")]
		public static extern int PyList_Size(IntPtr list);
		[DllImport("python27.dll")]
		public static extern IntPtr PyList_GetItem(IntPtr list, int pos);
		/// <summary>
		/// Like PyTuple_SetItem, this steals o's reference, whereas PyList_Append and PyList_Insert
		/// do not.
		/// </summary>
		[DllImport("python27.dll")]
		public static extern int PyList_SetItem(IntPtr list, int pos, IntPtr o);
		[DllImport("python27.dll")]
		public static extern IntPtr PyList_GetSlice(IntPtr list, int low, int high);
		[DllImport("python27.dll")]
		public static extern int PyList_SetSlice(IntPtr list, int low, int high, IntPtr itemlist);
		[DllImport("python27.dll")]
		public static extern int PyList_Insert(IntPtr list, int index, IntPtr item);
		[DllImport("python27.dll")]
		public static extern int PyList_Append(IntPtr list, IntPtr item);
		[DllImport("python27.dll")]
		public static extern int PyList_Sort(IntPtr list);
		[DllImport("python27.dll")]
		public static extern int PyList_Reverse(IntPtr list);
		[DllImport("python27.dll")]
		public static extern IntPtr PyList_AsTuple(IntPtr list);
		
		[DllImport("python27.dll")]
		public static extern IntPtr PyDict_New();
		[DllImport("python27.dll")]
		public static extern void PyDict_Clear(IntPtr p);
		[DllImport("python27.dll")]
		public static extern int PyDict_Contains(IntPtr p, IntPtr key);
		[DllImport("python27.dll")]
		public static extern IntPtr PyDict_Copy(IntPtr p);
		/// <summary>
		/// Unlike the tuple and list SetItem calls, this does not steal: key and val keep their
		/// references.
		/// </summary>
		[DllImport("python27.dll")]
		public static extern int PyDict_SetItem(IntPtr p, IntPtr key, IntPtr val);
		[DllImport("python27.dll")]
		public static extern int PyDict_SetItemString(IntPtr p, IntPtr key, IntPtr val);
		[DllImport("python27.dll")]
		public static extern int PyDict_DelItem(IntPtr p, IntPtr key);
		[DllImport("python27.dll")]
		public static extern int PyDict_DelItemString(IntPtr p, IntPtr key);
		/// <summary>
		/// Borrowed reference. A missing key yields IntPtr.Zero without setting an error.
		/// </summary>
		[DllImport("python27.dll")]
		public static extern IntPtr PyDict_GetItem(IntPtr p, IntPtr key);
		[DllImport("python27.dll")]
		public static extern IntPtr PyDict_GetItemString(IntPtr p, IntPtr key);
		[DllImport("python27.dll")]
		public static extern IntPtr PyDict_Items(IntPtr p);
		[DllImport("python27.dll")]
		public static extern IntPtr PyDict_Keys(IntPtr p);
		[DllImport("python27.dll")]
		public static extern IntPtr PyDict_Values(IntPtr p);
		[DllImport("python27.dll")]
		public static extern int PyDict_Size(IntPtr p);
		
		[DllImport("python27.dll")]
		public static extern IntPtr PyMethod_New(IntPtr func, IntPtr self, IntPtr cls);
		[DllImport("python27.dll")]
		public static extern IntPtr PyMethod_Class(IntPtr meth);
		
		[DllImport("python27.dll")]
		public static extern IntPtr PyModule_New(IntPtr name);
		[DllImport("python27.dll")]
		public static extern IntPtr PyModule_GetDict(IntPtr module);
		[DllImport("python27.dll")]
		public static extern IntPtr PyModule_GetName(IntPtr module);
		[DllImport("python27.dll")]
		public static extern IntPtr PyModule_GetFilename(IntPtr module);
		/// <summary>
		/// Steals value's reference only on success (return 0); on -1 the caller still owns it.
		/// </summary>
		[DllImport("python27.dll")]
		public static extern int PyModule_AddObject(IntPtr module, IntPtr name, IntPtr value);
		[DllImport("python27.dll")]
		public static extern int PyModule_AddIntConstant(IntPtr module, IntPtr name, int value);
		[DllImport("python27.dll")]
		public static extern int PyModule_AddStringConstant(IntPtr module, IntPtr name, IntPtr value);

		[DllImport("python27.dll")]
		public static extern void Py_Initialize();
		/// <summary>
		/// An initsigs of 0 skips installing Python's signal handlers, which suits an embedding
		/// host.
		/// </summary>
		[DllImport("python27.dll")]
		public static extern void Py_InitializeEx(int initsigs);
		[DllImport("python27.dll")]
		public static extern int Py_IsInitialized();
		[DllImport("python27.dll")]
		public static extern void Py_Finalize();

		/// <summary>
		/// Private binding; the public wrapper below converts the result to a managed string.
		/// </summary>
		[DllImport("python27.dll", EntryPoint = "Py_GetVersion")]
		static extern IntPtr _Py_GetVersion();
		public static string Py_GetVersion()
		{
			var s = _Py_GetVersion();
			// The native buffer is static interpreter memory, so it is copied but never freed. A
			// null pointer maps to an empty string.
			return s == IntPtr.Zero ? "" : Marshal.PtrToStringAnsi(s);
		}

		//
		// NumPy FFI interface
		//

		[DllImport("adipy27.dll", EntryPoint = "RaldarenPyArray_Import")]
		public static extern int PyArray_Import();

		/// <summary>
		/// These bind to exports named RaldarenPyArray_* in adipy27.dll, so the C# names differ
		/// from the native symbols.
		/// </summary>
		[DllImport("adipy27.dll", EntryPoint = "RaldarenPyArray_Size")]
		public static extern int PyArray_Size(IntPtr o);

		[DllImport("adipy27.dll", EntryPoint = "RaldarenPyArray_GetType")]
		public static extern int PyArray_GetType(IntPtr o);

		[DllImport("adipy27.dll", EntryPoint = "RaldarenPyArray_FromArray")]
		public static extern IntPtr PyArray_FromArray(IntPtr values, int length, int type);

		/// <summary>
		/// values must point to caller-allocated native memory, and length is passed alongside it
		/// so the native side knows how much it may write.
		/// </summary>
		[DllImport("adipy27.dll", EntryPoint = "RaldarenPyArray_ToArray")]
		public static extern int PyArray_ToArray(IntPtr o, IntPtr values, int length);
	}
}
