/*
 * Holds the settings for one band of a spectrum to analyze: display name and symbol, frequency and
 * single-side-band width kept as strings, the calculation kind, a custom power string, the locate
 * method and an optional variable name. The setters for these strings and enums raise the shared
 * PropertyChanged event, and only when the value differs. A static constructor builds parallel
 * arrays of enum values and display texts through the nested formatters, and CalcString and
 * MethodString translate through those arrays. Settings round-trip through XML attributes in
 * FromXmlNode and ToXmlNode, and Clone rebuilds a copy through the main constructor.
 */
using System;

using System.Xml;

using RALDAREN.Scripting.Expression;

namespace RALDAREN.Signal.Analysis.FFT
{
	///<summary>
	///Defines the characteristics of a signal within a frequency band to be analyzed.
	///</summary>
	public class FrequencyBand : ICloneable, IXmlLoadable, IXmlWriteable
	{
		/// <summary>
		/// Members are written to and read from the "calc" XML attribute by name, so renaming a
		/// member stops saved files from loading that value.
		/// </summary>
		public enum Calculation : int
		{
			Reference = 0,
			Harmonic = 1,
			SpurExclude = 2,
			SpurInclude = 3,
			Noise = 4,
			Remove = 5,
			Custom = 6
		}

		/// <summary>
		/// Stored by name in the "locate" XML attribute, and Frequency is the only member under
		/// which the Frequency property returns its text.
		/// </summary>
		public enum LocateMethod : int
		{
			Frequency = 0,
			MaxPower = 1,
			NextMaxPower = 2
		}

		/// <summary>
		/// Stored by name in the "ssb_units" XML attribute, where an unknown name makes FromXmlNode
		/// return false.
		/// </summary>
		public enum Units : int
		{
			Bins = 0,
			MHz = 1
		}

		#region Formatting Classes

		/// <summary>
		/// Supplies the display texts that the static constructor caches in _method_strings; each
		/// text must stay unique because the MethodString setter maps text back to the first
		/// matching value.
		/// </summary>
		public class LocateMethodFormatter : System.ICustomFormatter, System.IFormatProvider
		{
			public string Format(string format, object arg, System.IFormatProvider formatProvider)
			{
				if (arg == null)
				{
					throw new ArgumentNullException("arg");
				}

				string s;

				try
				{
					LocateMethod lm = (LocateMethod)arg;
					switch (lm)
					{
						case LocateMethod.MaxPower: s = "Max. Power"; break;
						case LocateMethod.NextMaxPower: s = "Next Max. Power"; break;
						case LocateMethod.Frequency: s = "Frequency"; break;
						// A value outside the named members falls back to its number, e.g.
						// (LocateMethod)7 formats as "7".
						default: s = lm.ToString(); break;
					}

					return s;
				}
				catch (InvalidCastException)
				{
					throw new ArgumentException("Object to format must be a FrequencyBand.LocateMethod enumeration.","arg");
				}
			}

			/// <summary>
			/// string.Format asks the provider for an ICustomFormatter, and returning this routes
			/// every argument through Format above.
			/// </summary>
			public object GetFormat(System.Type formatType)
			{
				if (formatType.Equals(typeof(System.ICustomFormatter)))
				{
					return this;
				}
				else
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Supplies the display texts cached in _calc_strings; the two spur members get
		/// comma-separated texts that differ from their enum names.
		/// </summary>
		public class CalculationFormatter : System.ICustomFormatter, System.IFormatProvider
		{
			public string Format(string format, object arg, System.IFormatProvider formatProvider)
			{
				if (arg == null)
				{
					throw new ArgumentNullException("arg");
				}

				string s;

				try
				{
					Calculation c = (Calculation)arg;
					switch (c)
					{
						case Calculation.Custom: s = "Custom"; break;
						case Calculation.Harmonic: s = "Harmonic"; break;
						case Calculation.Noise: s = "Noise"; break;
						case Calculation.Reference: s = "Reference"; break;
						case Calculation.Remove: s = "Remove"; break;
						case Calculation.SpurExclude: s = "Spur, Exclude"; break;
						case Calculation.SpurInclude: s = "Spur, Include"; break;
						default: s = c.ToString(); break;
					}

					return s;
				}
				catch (InvalidCastException)
				{
					throw new ArgumentException("Object to format must be a FrequencyBand.Calculation enumeration.","arg");
				}
			}

			public object GetFormat(System.Type formatType)
			{
				if (formatType.Equals(typeof(System.ICustomFormatter)))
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

		#region Static Variables

		/// <summary>
		/// Parallel tables: _method_strings[i] is the display text of _method_array[i], and
		/// _calc_strings[j] of _calc_array[j]; both pairs are filled once and never changed.
		/// </summary>
		static LocateMethod[] _method_array;
		static string[] _method_strings;
		static Calculation[] _calc_array;
		static string[] _calc_strings;

		#endregion

		/// <summary>
		/// Enum.GetValues returns the values sorted by number, and each text is written at the same
		/// index, so a value and its text share an index.
		/// </summary>
		static FrequencyBand()
		{
			IFormatProvider fmt = new LocateMethodFormatter();
			_method_array = (LocateMethod[])Enum.GetValues(typeof(LocateMethod));
			_method_strings = new string[_method_array.Length];
			for (int i = 0; i < _method_array.Length; i++)
			{
				_method_strings[i] = string.Format(fmt, "{0}", _method_array[i]);
			}

			fmt = new CalculationFormatter();
			_calc_array = (Calculation[])Enum.GetValues(typeof(Calculation));
			_calc_strings = new string[_calc_array.Length];
			for (int j = 0; j < _calc_array.Length; j++)
			{
				_calc_strings[j] = string.Format(fmt, "{0}", _calc_array[j]);
			}
		}

		#region Data Members

		string _name;
		string _symbol;
		/// <summary>
		/// Kept whatever the locate method is; the Frequency getter hides it but ToXmlNode and
		/// Clone still carry it.
		/// </summary>
		string _freq;
		string _ssb;
		/// <summary>
		/// Kept whatever the calculation is; only the Power getter hides it when Calc is not
		/// Custom.
		/// </summary>
		string _power;
		/// <summary>
		/// Holds either "" or a name that passed ExpressionEvaluator.CheckVariableName.
		/// </summary>
		string _variable;
		
		Units _ssb_units;
		LocateMethod _locate_method;
		Calculation _calc;		
		
		/// <summary>
		/// Set from outside through Bins; it raises no event and is not written to XML.
		/// </summary>
		BinGroup _bg;
		bool _show_result;
		bool _show_plot;

		#endregion

		#region Construction

		/// <summary>
		/// Defaults: placeholder name, empty symbol, frequency "1", a width of "1" in bins,
		/// SpurExclude, no power, located by frequency and no variable.
		/// </summary>
		public FrequencyBand() : this("(freq band)","","1","1",Units.Bins,Calculation.SpurExclude,"",LocateMethod.Frequency,""){}

		public FrequencyBand(	string name, 
			string symbol, 
			string frequency, 
			string single_side_band, 
			Units ssb_units, 
			Calculation calc, 
			string power,
			LocateMethod method, 
			string variable)
		{
			_name = name;
			_symbol = symbol;
			_freq = frequency;
			_ssb = single_side_band;
			_ssb_units = ssb_units;
			_calc = calc;
			_power = power;
			_locate_method = method;

			// An invalid name is swapped for "" instead of throwing, so construction never fails
			// on the variable.
			if (ExpressionEvaluator.CheckVariableName(variable))
				_variable = variable;
			else
				_variable = "";

			// Both display flags start on; ShowResult and ShowPlot still read false while the name
			// is "".
			_show_result = true;
			_show_plot = true;
		}

		#endregion

		#region Properties

		public string Name
		{
			get { return _name; }
			set 
			{ 
				if (_name != value)
				{
					_name = value;
					OnPropertyChanged(new EventArgs());
				}
			}
		}

		public string Symbol
		{
			get { return _symbol; }
			set 
			{ 
				if (_symbol != value)
				{
					_symbol = value;
					OnPropertyChanged(new EventArgs());
				}
			}
		}

		public string Frequency
		{
			// Switching Method away from Frequency and back restores the old text, since the
			// setter always stores into _freq.
			get { return _locate_method == LocateMethod.Frequency ? _freq : string.Empty; }
			set 
			{ 
				if (_freq != value)
				{
					_freq = value;
					OnPropertyChanged(new EventArgs());
				}
			}
		}
			

		public string SingleSideBand
		{
			get { return _ssb; }
			set 
			{ 
				if (_ssb != value)
				{
					_ssb = value;
					OnPropertyChanged(new EventArgs());
				}
			}
		}		
			


		public Units SingleSideBandUnits
		{
			get { return _ssb_units; }
			set 
			{
				if (_ssb_units != value)
				{
					_ssb_units = value;
					OnPropertyChanged(new EventArgs());
				}
			}
		}

		public string CalcString
		{
			// Finds where _calc sits in _calc_array and returns the text at that index, e.g.
			// SpurExclude gives "Spur, Exclude".
			get { return _calc_strings[Array.IndexOf<Calculation>(_calc_array, _calc)]; }
			set
			{
				// Text that matches no display string is ignored; a match goes through Calc, so
				// the event fires only on a real change.
				int index = Array.IndexOf<string>(_calc_strings, value);
				if (index > -1)
					Calc = _calc_array[index];
			}
		}

		public Calculation Calc
		{
			get { return _calc; }
			set 
			{ 
				if (_calc != value)
				{
					_calc = value;
					OnPropertyChanged(new EventArgs());
				}
			}
		}

		public string Power
		{
			// Returns the stored expression only for Custom, else "".
			get { return _calc == Calculation.Custom ? _power : string.Empty; }
			set 
			{ 
				if (_power != value)
				{
					_power = value;
					OnPropertyChanged(new EventArgs());
				}
			}
		}
			

		public LocateMethod Method
		{ 
			get { return _locate_method; }
			set 
			{ 
				if (_locate_method != value)
				{
					_locate_method = value;
					OnPropertyChanged(new EventArgs());
				}
			}
		}

		public string MethodString
		{
			// Maps the locate method to its cached text the same way CalcString does, e.g.
			// NextMaxPower gives "Next Max. Power".
			get { return _method_strings[Array.IndexOf<LocateMethod>(_method_array, _locate_method)]; }
			set 
			{
				int index = Array.IndexOf<string>(_method_strings, value);
				if (index > -1)
					Method = _method_array[index];
			}
		}

		public string Variable
		{
			get { return _variable; }
			set 
			{
				if (_variable != value)
				{
					// Accepts "" to clear the variable or a name that passes the check; any other
					// value is dropped without raising the event.
					if (value.Equals(string.Empty) || ExpressionEvaluator.CheckVariableName(value))
					{
						_variable = value;
						OnPropertyChanged(new EventArgs());
					}
				}
			}
		}

		public BinGroup Bins
		{
			get { return _bg; }
			set { _bg = value; }
		}

		public bool ShowResult
		{
			// A band with an empty name never reports ShowResult as true, whatever the stored
			// flag.
			get { return _show_result && (_name != ""); }
			set { _show_result = value; }
		}

		public bool ShowPlot
		{
			get { return _show_plot && (_name != ""); }
			set { _show_plot = value; }
		}
		#endregion

		#region Events

		public event EventHandler PropertyChanged;

		/// <summary>
		/// One event covers every property, and the plain EventArgs does not say which property
		/// changed.
		/// </summary>
		protected virtual void OnPropertyChanged(EventArgs e)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, e);
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// The copy is built through the constructor, so the variable name is checked again; event
		/// subscribers are not carried over, and _bg is assigned as it stands.
		/// </summary>
		public object Clone()
		{
			FrequencyBand fb;
			fb = new FrequencyBand(_name,_symbol,_freq,_ssb,_ssb_units,_calc,_power,_locate_method,_variable);
			fb._bg = _bg;
			fb._show_plot = _show_plot;
			fb._show_result = _show_result;
			return fb;
		}

		#endregion

		#region XML I/O Methods

		/// <summary>
		/// XmlElement.GetAttribute returns "" for a missing attribute, so a missing name, symbol,
		/// freq, ssb, power or var becomes "". A missing or unparsable calc or locate keeps the
		/// current value, but an unparsable ssb_units throws to the outer catch and returns false
		/// after the earlier fields were already overwritten. Enum.Parse also accepts numbers, so
		/// calc="3" loads SpurInclude. No PropertyChanged is raised.
		/// </summary>
		public bool FromXmlNode(System.Xml.XmlDocument doc, System.Xml.XmlElement node)
		{
			try
			{	
				_name = node.GetAttribute("name");
				_symbol = node.GetAttribute("symbol");
				_freq = node.GetAttribute("freq");
				_ssb = node.GetAttribute("ssb");
				
				string att = node.GetAttribute("ssb_units");
				if (!att.Equals(string.Empty))
				{
					_ssb_units = (Units)Enum.Parse(typeof(Units),att);
				}
				
				att = node.GetAttribute("calc");
				if (!att.Equals(string.Empty))
				{
					try
					{
						_calc = (Calculation)Enum.Parse(typeof(Calculation),att);
					}
					catch {}
				}
				
				_power = node.GetAttribute("power");
				
				att = node.GetAttribute("locate");
				if (!att.Equals(string.Empty))
				{
					try
					{
						_locate_method = (LocateMethod)Enum.Parse(typeof(LocateMethod),att);
					}
					catch {}
				}

				_variable = node.GetAttribute("var");
				// Matches the constructor: a name that fails the check is stored as "".
				if (!ExpressionEvaluator.CheckVariableName(_variable)) _variable = "";
								
				return true;
			}
			catch
			{
				return false;
			}
		}

        /// <summary>
        /// Writes the stored fields, not the property getters, so freq and power are saved even
        /// when hidden; enums go out by name, while _bg and the two display flags are not written.
        /// </summary>
        public bool ToXmlNode(XmlDocument doc, XmlElement node) {
            node.SetAttribute("name", _name);
			node.SetAttribute("symbol",_symbol);
			node.SetAttribute("freq",_freq);
			node.SetAttribute("ssb",_ssb);
			node.SetAttribute("ssb_units",_ssb_units.ToString());
			node.SetAttribute("calc",_calc.ToString());
			node.SetAttribute("power",_power.ToString());
			node.SetAttribute("locate",_locate_method.ToString());
			node.SetAttribute("var",_variable);
			
			return true;
		}

		#endregion
	}
}
