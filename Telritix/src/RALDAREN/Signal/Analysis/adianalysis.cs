/*
 * Declares the managed side of the native adianalysis.dll library through P/Invoke, plus two types
 * it uses: FreqMaskPoint, a frequency/power pair passed to FilterMask, and a comparer that orders
 * such points by frequency. The sealed adianalysis class holds only static members: extern entry
 * points for spectrum bin groups, noise and power figures, histograms, data conversion and array
 * statistics, then managed wrappers that feed single values or arrays into those entry points.
 * Array parameters are declared as ref to one element, so callers pass the first element and a
 * count and native code works on the contiguous array. The Ad6657 wrappers handle pointer
 * marshalling, and the nested provider turns NumberFormat values into display text.
 */
using System;
using System.Runtime.InteropServices;

namespace RALDAREN.Signal.Analysis
{
	/// <summary>
	/// Represents a simple frequency/power point.
	/// </summary>
	public struct FreqMaskPoint
	{
		/// <summary>
		/// C# structs default to sequential layout, so the order and types of these two doubles fix
		/// the memory layout native FilterMask sees.
		/// </summary>
		double _frequency;
		double _power;

		public FreqMaskPoint(double frequency, double power)
		{
			_frequency = frequency;
			_power = power;
		}

		public double Frequency
		{
			get { return _frequency; }
			set { _frequency = value; }
		}

		public double Power
		{
			get { return _power; }
			set { _power = value; }
		}
	}

	/// <summary>
	/// Sorts FreqMaskPoint values ascending by frequency for non-generic sorting such as Array.Sort
	/// with an IComparer; power plays no part. Any argument that is not a boxed FreqMaskPoint fails
	/// the unboxing cast.
	/// </summary>
	public class FreqMaskPointComparer : System.Collections.IComparer
	{
		public int Compare(object x, object y)
		{
			FreqMaskPoint fmp1 = (FreqMaskPoint)x;
			double freq1 = fmp1.Frequency;

			FreqMaskPoint fmp2 = (FreqMaskPoint)y;
			double freq2 = fmp2.Frequency;

			// double.CompareTo orders NaN before every number, so a point with NaN frequency sorts
			// first.
			return freq1.CompareTo(freq2);
		}
	}

	/// <summary>
	/// Provides Accessor methods of the adianalysis Signal Processing Library
	/// </summary>
	public sealed class adianalysis
	{
		#region DLLImports
		/// <summary>
		/// The native routine returns a pointer to a narrow string, so the raw import is private
		/// and Version copies the text into a managed string; the pointer itself is not freed here.
		/// </summary>
		[DllImport("adianalysis.dll", EntryPoint="Version")]
		static extern IntPtr _Version();

		public static string Version()
		{
			return Marshal.PtrToStringAnsi(_Version());
		}
	
		/// <summary>
		/// Native code receives the address of the element passed by ref, so callers pass ref
		/// data[0] of an array holding at least num_samples values; the BinGroup result comes back
		/// by value.
		/// </summary>
		[DllImport("adianalysis.dll")]
		public static extern BinGroup DCBins(ref double fft_data, int num_samples, int complex, int bin_leakage, double fs);

		/// <summary>
		/// A BinGroup parameter passed by ref is paired with a count; to pass several groups they
		/// must sit together in an array whose first element is passed.
		/// </summary>
		[DllImport("adianalysis.dll")]
		public static extern BinGroup FundamentalBins(ref double fft_data, int num_samples, int complex, int bin_leakage, double fs, ref BinGroup bg_ignore, int num_bg);
	
		[DllImport("adianalysis.dll")]
		public static extern BinGroup FrequencyBins(ref double fft_data, int num_samples, int complex, int bin_leakage, double fs, double f);
	
		[DllImport("adianalysis.dll")]
		public static extern BinGroup HarmonicBins(ref double fft_data, int num_samples, int complex, int bin_leakage, double fs, ref BinGroup bg_fund, int num_harm);

		[DllImport("adianalysis.dll")]
		public static extern BinGroup WorstOtherBins(ref double fft_data, int num_samples, int complex, int bin_leakage, double fs, int start_bin, int stop_bin, ref BinGroup bg_ignore, int num_bg);

		/// <summary>
		/// The int result is returned unchanged from native code; no managed check is made on it.
		/// </summary>
		[DllImport("adianalysis.dll")]
		public static extern int RemoveBins(ref double fft_data, int num_samples, int complex, ref BinGroup bg);

		[DllImport("adianalysis.dll")]
		public static extern int AdjustBinsForError(ref double fft_data, int num_samples, int complex, ref BinGroup bg, double fs, int error_bins);

		[DllImport("adianalysis.dll")]
		public static extern int AdjustBinsAbove(ref double fft_data, int start_bin, int stop_bin, ref BinGroup bg, double stop_value, int num_bins_avg);
	
		/// <summary>
		/// Returns a NoiseCalc by value, which NcSNR and NcSINAD then take by ref together with
		/// powers.
		/// </summary>
		[DllImport("adianalysis.dll")]
		public static extern NoiseCalc CalculateNoise(ref double fft_data, int start_bin, int stop_bin, ref BinGroup bg_ignore, int num_bg);

		[DllImport("adianalysis.dll")]
		public static extern double AverageBinNoise(ref double fft_data, int start_bin, int stop_bin, ref BinGroup bg_ignore, int num_bg);

		[DllImport("adianalysis.dll")]
		public static extern double Power(ref double fft_data, ref BinGroup bg, double avg_bin_noise);

		[DllImport("adianalysis.dll")]
		public static extern double PowerToCarrier(ref double fft_data, ref BinGroup bg, double fund_power, double avg_bin_noise);

		[DllImport("adianalysis.dll")]
		public static extern double NcSNR(ref NoiseCalc nc, double fund_power);

		[DllImport("adianalysis.dll")]
		public static extern double SNR(int start_bin, int stop_bin, double fund_power, double avg_bin_noise);

		[DllImport("adianalysis.dll")]
		public static extern double SFDR(ref	double fft_data, int start_bin, int stop_bin, ref BinGroup bg_ignore, int num_bg, double fund_power, double avg_bin_noise, int bin_leakage);

		[DllImport("adianalysis.dll")]
		public static extern double THD(ref BinGroup bg_harm, int num_bg);

		[DllImport("adianalysis.dll")]
		public static extern double NcSINAD(ref NoiseCalc nc, double fund_power, double harm_power);

		[DllImport("adianalysis.dll")]
		public static extern double SINAD(int start_bin, int stop_bin, double fund_power, double avg_bin_noise, double harm_power);
	
		[DllImport("adianalysis.dll")]
		public static extern int IsBinInGroup(int bin, ref BinGroup bg);
	
		[DllImport("adianalysis.dll")]
		public static extern int IsBinInRange(int bin, int start_bin, int stop_bin);

		[DllImport("adianalysis.dll")]
		public static extern int IsFrequencyInBand(double f, double f_low, double f_high);

		[DllImport("adianalysis.dll")]
		public static extern int LimitBin(int complex, int bin, int num_samples);

		[DllImport("adianalysis.dll")]
		public static extern double BinToFrequency(int complex, int bin, int num_samples, double fs);

		[DllImport("adianalysis.dll")]
		public static extern int FrequencyToBin(int complex, double f, int num_samples, double fs);
	
		[DllImport("adianalysis.dll")]
		public static extern double AliasFrequency(int complex, double f, double fs);

		[DllImport("adianalysis.dll")]
		public static extern int AliasBin(int complex, int bin, int num_samples);

		/// <summary>
		/// Both buffers are passed as the address of their first element, so hist_data and
		/// sample_data must be arrays large enough for what native code reads and writes.
		/// </summary>
		[DllImport("adianalysis.dll")]
		public static extern void Histogram(ref int hist_data, ref int sample_data, int length, int bit_width, int reset);

		[DllImport("adianalysis.dll")]
		public static extern void HistFormat(ref int dest_hist_data, ref int source_hist_data, int source_length, int bit_res, int bit_align, int source_format);

		[DllImport("adianalysis.dll")]
		public static extern void HistFormat_2(ref int dest_hist_data, ref int source_hist_data, int bit_width, int source_format);

		[DllImport("adianalysis.dll")]
		public static extern void GetDNL(ref double dnl_data, ref int hist_data, int length, int source_type, int pk_index_l, int pk_index_r);

		[DllImport("adianalysis.dll")]
		public static extern void GetINL(ref double inl_data, ref double dnl_data, int length, int use_fit);
	
		[DllImport("adianalysis.dll")]
		public static extern void GetBit(ref int bit_data, ref int sample_data, int num_samples, int bit_width, int bit);
	
		[DllImport("adianalysis.dll")]
		public static extern void GetBitForLA(ref double bit_data, ref int sample_data, int num_samples, int bit_width, int bit, double center, double span);

		[DllImport("adianalysis.dll")]
		public static extern void ComplexSplit(ref double complex_data, ref double re_data, ref double im_data, int split_length);
	
		[DllImport("adianalysis.dll")]
		public static extern void ComplexMerge(ref double complex_data, ref double re_data, ref double im_data, int split_length);

		[DllImport("adianalysis.dll")]
		public static extern void Mag(ref double mag_data, ref double re_data, ref double im_data, int length);
	
		[DllImport("adianalysis.dll")]
		public static extern void Mag2(ref double mag_data, ref double re_data, ref double im_data, int length);

		[DllImport("adianalysis.dll")]
		public static extern void dB(ref double db_data, ref double mag_data, int length);

		[DllImport("adianalysis.dll")]
		public static extern void dB2(ref double db_data, ref double mag_data, int length);
	
		[DllImport("adianalysis.dll")]
		public static extern void dBInv(ref double mag_data, ref double db_data, int length);
	
		[DllImport("adianalysis.dll")]
		public static extern void dBInv2(ref double mag_data, ref double db_data, int length);

		/// <summary>
		/// The degree flag is a 16-bit integer on the native side; the convenience overload below
		/// turns a bool into it.
		/// </summary>
		[DllImport("adianalysis.dll")]
		public static extern void Phase(ref double phase_data, ref double re_data, ref double im_data, int length, short deg);

		[DllImport("adianalysis.dll")]
		public static extern int MaxIndex(ref double data, int start_index, int stop_index);
	
		[DllImport("adianalysis.dll")]
		public static extern double MaxValue(ref double data, int start_index, int stop_index);

		[DllImport("adianalysis.dll")]
		public static extern int MinIndex(ref double data, int start_index, int stop_index);

		[DllImport("adianalysis.dll")]
		public static extern double MinValue(ref double data, int start_index, int stop_index);
		
		[DllImport("adianalysis.dll")]
		public static extern double Sum(ref double data, int start_index, int stop_index);

		[DllImport("adianalysis.dll")]
		public static extern double SumAbs(ref double data, int start_index, int stop_index);

		[DllImport("adianalysis.dll")]
		public static extern double Average(ref double data, int start_index, int stop_index);

		[DllImport("adianalysis.dll")]
		public static extern void GaussianNoise(ref double data, int length);

		/// <summary>
		/// Native code combines instantData into cumulativeData in place; cumulativeData is read
		/// and written, so it must hold the running state between calls.
		/// </summary>
		[DllImport("adianalysis.dll")]
		public static extern int RunningAverage(ref double cumulativeData, ref double instantData, int num_samples, int cumuDepth, int cumuMax, int complex, int mode, int sign);
	
		[DllImport("adianalysis.dll")]
		public static extern int PeakHold(ref double cumulativeData, ref double instantData, int num_samples, int cumuDepth, int cumuMax, int complex, int mode);

		/// <summary>
		/// Overloads share one managed name but bind to separate native symbols by EntryPoint, one
		/// for double buffers and one for int buffers.
		/// </summary>
		[DllImport("adianalysis.dll", EntryPoint="Double_Interleave")]
		public static extern void Interleave(ref double out_data, int out_length, ref double in_data, int in_length, int start_index, int step_value, int group_value);

		[DllImport("adianalysis.dll", EntryPoint="Long_Interleave")]
		public static extern void Interleave(ref int out_data, int out_length, ref int in_data, int in_length, int start_index, int step_value, int group_value);

		[DllImport("adianalysis.dll", EntryPoint="Double_DeInterleave")]
		public static extern void DeInterleave(ref double out_data, int out_length, ref double in_data, int in_length, int start_index, int step_value, int group_value);

		[DllImport("adianalysis.dll", EntryPoint="Long_DeInterleave")]
		public static extern void DeInterleave(ref int out_data, int out_length, ref int in_data, int in_length, int start_index, int step_value, int group_value);

		[DllImport("adianalysis.dll")]
		public static extern void ConvertToDouble(ref double dest, ref int source, int length);

		/// <summary>
		/// Bound to the native "ConvertToLong" symbol while the managed buffer is 32-bit int.
		/// </summary>
		[DllImport("adianalysis.dll", EntryPoint="ConvertToLong")]
		public static extern void ConvertToInteger(ref int dest, ref double source, int length);

		/// <summary>
		/// The two UInt16 arguments are passed as 16-bit integers, matching the declared native
		/// width.
		/// </summary>
		[DllImport("adianalysis.dll")]
		public static extern void ConvertToSigned(ref double dest, ref double source, int length, int resolution, int bit_align, int source_format, UInt16 do_convert, UInt16 do_weight);

		[DllImport("adianalysis.dll")]
		public static extern void ConvertFromSigned(ref double dest, ref double source, int length, int resolution, int bit_align, int dest_format, UInt16 do_convert, UInt16 do_weight);

		[DllImport("adianalysis.dll")]
		public static extern void ConvertNumberFormat(ref int dest, ref int source, int length, int bit_align, int source_format, int dest_format);
	
		/// <summary>
		/// fmts is the first FreqMaskPoint of an array holding n_fmts points, laid out as two
		/// doubles each.
		/// </summary>
		[DllImport("adianalysis.dll")]
		public static extern void FilterMask(ref double mask, int mask_len, ref FreqMaskPoint fmts, int n_fmts, double init_gain);

		#endregion

		/// <summary>
		/// Private constructor so the class cannot be instantiated; all members are static.
		/// </summary>
		private adianalysis()
		{
		}

		#region Convenience Methods
        /// <summary>
        /// Treats each scalar as a one-element array: re, im and x are passed by ref with length 1,
        /// and native code writes the result into x.
        /// </summary>
        public static double Mag(double re, double im) {
            double x = 0;
            adianalysis.Mag(ref x, ref re, ref im, 1);
            return x;
        }


        public static double Mag2(double re, double im) {
            double x = 0;
            adianalysis.Mag2(ref x, ref re, ref im, 1);
            return x;
        }


        /// <summary>
        /// Same single-element pattern: value is the input buffer and x receives the converted
        /// result.
        /// </summary>
        public static double dB(double value) {
            double x = 0;
            adianalysis.dB(ref x, ref value, 1);
            return x;
        }


        public static double dB2(double value) {
            double x = 0;
            adianalysis.dB2(ref x, ref value, 1);
            return x;
        }
        
        public static double dBInv(double value) {
            double x = 0;
            adianalysis.dBInv(ref x, ref value, 1);
            return x;
        }


        public static double dBInv2(double value) {
            double x = 0;
            adianalysis.dBInv2(ref x, ref value, 1);
            return x;
        }


        /// <summary>
        /// Convert.ToInt16 maps true to 1 and false to 0 for the native flag.
        /// </summary>
        public static double Phase(double re, double im, bool deg) {
            double x = 0;
            adianalysis.Phase(ref x, ref re, ref im, 1, Convert.ToInt16(deg));
            return x;
        }


        /// <summary>
        /// Null or empty input returns an empty array without calling native code, because ref x[0]
        /// needs at least one element; an input of {1, 2} yields a two-element double array filled
        /// by native code.
        /// </summary>
        public static double[] ConvertToDouble(int[] source) {
            if (source != null && source.Length > 0) {
                double[] x = new double[source.Length];
                adianalysis.ConvertToDouble(ref x[0], ref source[0], source.Length);
                return x;
            }

            return new double[0];
        }


        /// <summary>
        /// Same guard as ConvertToDouble: null or empty input returns an empty int array without
        /// calling native code.
        /// </summary>
        public static int[] ConvertToInteger(double[] source) {
            if (source != null && source.Length > 0) {
                int[] x = new int[source.Length];
                adianalysis.ConvertToInteger(ref x[0], ref source[0], source.Length);
                return x;
            }

            return new int[0];
        }


		public enum APHMode : int
		{
			Power = 0,
			Linear = 1,
		}

		/// <summary>
		/// Both imports take raw IntPtr arguments and stay private, so the public wrappers below
		/// handle allocation, pinning and copying.
		/// </summary>
		[DllImport("adianalysis.dll", EntryPoint="Ad6657_GetIdealEwf")]
		static extern void _Ad6657_GetIdealEwf(int x_stage, int y_stage, IntPtr x_ideal, IntPtr y_ideal, IntPtr length);

		[DllImport("adianalysis.dll", EntryPoint="Ad6657_GetRealEwf")]
		static extern void _Ad6657_GetRealEwf(IntPtr data_dec, int x_stage, int y_stage, IntPtr x_real, IntPtr y_real, int length);

		/// <summary>
		/// Allocates unmanaged slots for two pointers and a 4-byte length, lets native code fill
		/// them, reads back the two array addresses and the count, and copies that many ints from
		/// each into new managed arrays before freeing the three slots. The arrays the returned
		/// addresses point to are not freed here.
		/// </summary>
		public static void Ad6657_GetIdealEwf(int x_stage, int y_stage, ref int[] x_ideal, ref int[] y_ideal)
		{
			IntPtr x, y;
			IntPtr length;

			x = Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(IntPtr)));
			y = Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(IntPtr)));
			// Four bytes match the Marshal.ReadInt32 that reads the count below.
			length = Marshal.AllocHGlobal(4);

			_Ad6657_GetIdealEwf(x_stage, y_stage, x, y, length);

			IntPtr X = Marshal.ReadIntPtr(x);
			IntPtr Y = Marshal.ReadIntPtr(y);
			// A count of 0 gives two empty arrays, and Marshal.Copy then copies nothing.
			int data_length = Marshal.ReadInt32(length);

			x_ideal = new int[data_length];
			y_ideal = new int[data_length];

			Marshal.Copy(X, x_ideal, 0, data_length);
			Marshal.Copy(Y, y_ideal, 0, data_length);

			Marshal.FreeHGlobal(length);
			Marshal.FreeHGlobal(x);
			Marshal.FreeHGlobal(y);
		}

		/// <summary>
		/// Output arrays are sized to the input, e.g. 1024 samples give two 1024-element arrays and
		/// a length argument of 1024.
		/// </summary>
		public static void Ad6657_GetRealEwf(int[] data, int x_stage, int y_stage, ref int[] x_real, ref int[] y_real)
		{
			x_real = new int[data.Length];
			y_real = new int[data.Length];

			// Pinning keeps the garbage collector from moving the three arrays while native code
			// uses the raw addresses taken from the handles.
			GCHandle data_handle = GCHandle.Alloc(data, GCHandleType.Pinned);
			GCHandle x_handle = GCHandle.Alloc(x_real, GCHandleType.Pinned);
			GCHandle y_handle = GCHandle.Alloc(y_real, GCHandleType.Pinned);

			IntPtr DATA = data_handle.AddrOfPinnedObject();
			IntPtr X = x_handle.AddrOfPinnedObject();
			IntPtr Y = y_handle.AddrOfPinnedObject();

			_Ad6657_GetRealEwf(DATA, x_stage, y_stage, X, Y, data.Length);

			// Freeing the handles unpins the arrays; the filled x_real and y_real stay with the
			// caller through the ref parameters.
			data_handle.Free();
			x_handle.Free();
			y_handle.Free();
		}

		#endregion

		#region Number Format Provider

		/// <summary>
		/// Display text for NumberFormat values, used through string.Format like the frequency-band
		/// formatters.
		/// </summary>
		public class NumberFormatProvider : System.ICustomFormatter, IFormatProvider
		{
			public string Format(string format, object arg, IFormatProvider formatProvider)
			{
				if (arg == null)
				{
					throw new ArgumentNullException("arg");
				}

				string s;

				try
				{
					NumberFormat nf = (NumberFormat)arg;
					switch (nf)
					{
						case NumberFormat.Signed: s = "Signed"; break;
						case NumberFormat.OffsetBinary: s = "Offset Binary"; break;
						case NumberFormat.TwosComplement: s = "Two's Complement"; break;
						// Any value not matched above, including a number outside the enum,
						// formats as "Gray Code".
						default: s = "Gray Code"; break;
					}

					return s;
				}
				catch (InvalidCastException)
				{
					throw new ArgumentException("Object to format must be a NumberFormat enumeration.","arg");
				}
			}

			/// <summary>
			/// Returns itself only when asked for ICustomFormatter, which is the request
			/// string.Format makes before calling Format.
			/// </summary>
			public object GetFormat(Type formatType)
			{
				if (formatType.Equals(typeof(ICustomFormatter)))
				{
					return this;
				}
				else
				{
					return null;
				}
			}
		}

		#endregion

	}
}
