/*
 * A Python script editor control with an output pane and a member-completion list built by
 * reflection over a .NET assembly. LoadDll fills a hidden TreeView with namespaces, types and
 * members. When a period is typed, the word before the caret is resolved to a tree path, either
 * directly or through an "x = Something.Instance" line in the script, and that node's children are
 * shown sorted in classItems. Later keys narrow the list by prefix, and Return, Tab, Space or a
 * double-click insert the chosen name. Search helpers pass results through shared fields, so
 * callers must reset those fields before each search.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.Diagnostics;
using System.Windows.Forms.VisualStyles;

namespace NewInputWindow
{
	/// <summary>
	/// The upper split panel holds the Python input with the completion list over it; the lower
	/// panel holds the output. The control that owns this one is reached as
	/// pythonInput.Parent.Parent.Parent.Parent, and its Text carries the "**" modified marker.
	/// </summary>
	public class InputWindow : System.Windows.Forms.UserControl
	{
        #region Properties
        /// <summary>
        /// Set true on the first letter or digit typed into the input. While it is true, a second
        /// "**" is not appended and RemoveStars does nothing.
        /// </summary>
        bool _rename;
        string _initialText;
        string _path;
        public bool Rename
        {
            get { return _rename; }
            set { _rename = value; }
        }
        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }
        public string InitialText
        {
            get { return _initialText; }
            set { _initialText = value; }
        }
        #endregion
        #region Member data
        /// <summary>
        /// Not placed on the form. It serves as an in-memory index of the loaded assembly:
        /// namespace segments, then types, then members, with "." as the path separator.
        /// </summary>
        System.Windows.Forms.TreeView treeViewItems = new System.Windows.Forms.TreeView();
		/// <summary>
		/// Deepest node matched by SearchTree. It stays null when not even the first namespace
		/// segment exists in the tree.
		/// </summary>
		private System.Windows.Forms.TreeNode nameSpaceNode;
		/// <summary>
		/// Set by SearchTree to stop all remaining recursion. It must be cleared before each
		/// search.
		/// </summary>
		private bool foundNode = false;
		private string currentPath;
		/// <summary>
		/// Output of FindNode. PopulateListBox sets it to null before searching and tests it
		/// afterwards.
		/// </summary>
		private System.Windows.Forms.TreeNode findNodeResult;
		/// <summary>
		/// SelectItem inserts text only while this is true. Arrow keys and a successful prefix
		/// match set it.
		/// </summary>
		private bool wordMatched;
		private System.ComponentModel.IContainer components = null;
		public System.Windows.Forms.SplitContainer scSplitter;
		private System.Windows.Forms.ListBox classItems;
		/// <summary>
		/// Characters typed since the list opened. They are used for case-insensitive prefix
		/// matching, and SelectItem replaces this many characters before the caret.
		/// </summary>
		string typed=string.Empty;
		/// <summary>
		/// Accumulator shared by the recursive GetFullPath calls. Nested calls write it instead of
		/// returning a value, so it must be emptied before a top-level call.
		/// </summary>
		string fullPath = string.Empty;

		List<string> matchWord = new List<string>();
		public ScintillaNET.Scintilla pythonInput;
		public ScintillaNET.Scintilla pythonOutput;
        #endregion
        #region UI
        public InputWindow ()
		{
			// Initialise the necessary .net class members.
			InitializeComponent();

			// Setup the python input window.
			pythonInput.StyleResetDefault();
			pythonInput.Styles[ScintillaNET.Style.Default].Font = "Consolas";
			pythonInput.Styles[ScintillaNET.Style.Default].Size = 11;
			// StyleClearAll copies the Default style to every style. The Python colours below must
			// therefore be set after it, or they would be overwritten.
			pythonInput.StyleClearAll();
			pythonInput.Lexer = ScintillaNET.Lexer.Python;
			
			pythonInput.SetProperty("tab.timmy.whinge.level", "1");
			// Turns on the lexer's fold points, which the fold margin and AutomaticFold below
			// depend on.
			pythonInput.SetProperty("fold", "1");

			// Margin 2 shows fold symbols only and reacts to clicks. Margin 1 shows line numbers.
			pythonInput.Margins[2].Type = ScintillaNET.MarginType.Symbol;
			pythonInput.Margins[2].Mask = ScintillaNET.Marker.MaskFolders;
			pythonInput.Margins[2].Sensitive = true;
			pythonInput.Margins[2].Width = 20;

			pythonInput.Margins[1].Type = ScintillaNET.MarginType.Number;
			pythonInput.Margins[1].Sensitive = false;
			pythonInput.Margins[1].Width=50;

			// Markers for folding are setup
			for (int i=25; i<=31; i++)
			{
				// Markers 25 to 31 are Scintilla's folding marker numbers, the same ones given
				// symbols by name below.
				pythonInput.Markers[i].SetForeColor(System.Drawing.SystemColors.ControlLightLight);
				pythonInput.Markers[i].SetBackColor(System.Drawing.SystemColors.ControlDark);
			}

			pythonInput.Markers[ScintillaNET.Marker.Folder].Symbol = ScintillaNET.MarkerSymbol.BoxPlus;
			pythonInput.Markers[ScintillaNET.Marker.Folder].SetBackColor(System.Drawing.SystemColors.ControlText);

			pythonInput.Markers[ScintillaNET.Marker.FolderOpen].Symbol = ScintillaNET.MarkerSymbol.BoxMinus;
			pythonInput.Markers[ScintillaNET.Marker.FolderEnd].Symbol = ScintillaNET.MarkerSymbol.BoxPlusConnected;
			pythonInput.Markers[ScintillaNET.Marker.FolderEnd].SetBackColor(System.Drawing.SystemColors.ControlText);
			pythonInput.Markers[ScintillaNET.Marker.FolderMidTail].Symbol = ScintillaNET.MarkerSymbol.TCorner;
			pythonInput.Markers[ScintillaNET.Marker.FolderOpenMid].Symbol = ScintillaNET.MarkerSymbol.BoxMinusConnected;
			pythonInput.Markers[ScintillaNET.Marker.FolderSub].Symbol = ScintillaNET.MarkerSymbol.VLine;
			pythonInput.Markers[ScintillaNET.Marker.FolderTail].Symbol = ScintillaNET.MarkerSymbol.LCorner;

			// Enable automatic folding.
			pythonInput.AutomaticFold = ScintillaNET.AutomaticFold.Show | ScintillaNET.AutomaticFold.Click | ScintillaNET.AutomaticFold.Change;

			// Each Python lexer token class gets its own colour. Word is the style for keyword set
			// 0, set below.
			pythonInput.Styles[ScintillaNET.Style.Python.Default].ForeColor = System.Drawing.Color.FromArgb(0x80, 0x80, 0x80);
			pythonInput.Styles[ScintillaNET.Style.Python.CommentLine].ForeColor = System.Drawing.Color.FromArgb(0x00, 0x7F, 0x00);
			pythonInput.Styles[ScintillaNET.Style.Python.CommentLine].Italic = true;
			pythonInput.Styles[ScintillaNET.Style.Python.Number].ForeColor = System.Drawing.Color.FromArgb(0x00, 0x7F, 0x7F);
			pythonInput.Styles[ScintillaNET.Style.Python.String].ForeColor = System.Drawing.Color.FromArgb(0x7F, 0x00, 0x7F);
			pythonInput.Styles[ScintillaNET.Style.Python.Character].ForeColor = System.Drawing.Color.FromArgb(0x7F, 0x00, 0x7F);
			pythonInput.Styles[ScintillaNET.Style.Python.Word].ForeColor = System.Drawing.Color.FromArgb(0x00, 0x00, 0x7F);
			pythonInput.Styles[ScintillaNET.Style.Python.Word].Bold = true;
			pythonInput.Styles[ScintillaNET.Style.Python.Triple].ForeColor = System.Drawing.Color.FromArgb(0x7F, 0x00, 0x00);
			pythonInput.Styles[ScintillaNET.Style.Python.TripleDouble].ForeColor = System.Drawing.Color.FromArgb(0x7F, 0x00, 0x00);
			pythonInput.Styles[ScintillaNET.Style.Python.ClassName].ForeColor = System.Drawing.Color.FromArgb(0x00, 0x00, 0xFF);
			pythonInput.Styles[ScintillaNET.Style.Python.ClassName].Bold = true;
			pythonInput.Styles[ScintillaNET.Style.Python.DefName].ForeColor = System.Drawing.Color.FromArgb(0x00, 0x7F, 0x7F);
			pythonInput.Styles[ScintillaNET.Style.Python.DefName].Bold = true;
			pythonInput.Styles[ScintillaNET.Style.Python.Operator].Bold = true;

			pythonInput.Styles[ScintillaNET.Style.Python.CommentBlock].ForeColor = System.Drawing.Color.FromArgb(0x7F, 0x7F, 0x7F);
			pythonInput.Styles[ScintillaNET.Style.Python.CommentBlock].Italic = true;
			pythonInput.Styles[ScintillaNET.Style.Python.StringEol].ForeColor = System.Drawing.Color.FromArgb(0x00, 0x00, 0x00);
			pythonInput.Styles[ScintillaNET.Style.Python.StringEol].BackColor = System.Drawing.Color.FromArgb(0xE0, 0xC0, 0xE0);
			pythonInput.Styles[ScintillaNET.Style.Python.StringEol].FillLine = true;

			pythonInput.Styles[ScintillaNET.Style.Python.Word2].ForeColor = System.Drawing.Color.FromArgb(0x40, 0x70, 0x90);
			pythonInput.Styles[ScintillaNET.Style.Python.Decorator].ForeColor = System.Drawing.Color.FromArgb(0x80, 0x50, 0x00);

			string python = "and as assert break class continue def del elif else except exec finally for from global if import in is lambda not or pass print raise return try while with yield";
			string cython = "cdef cimport cpdef";

			// Keyword set 0 drives the Word style, so Cython words are highlighted like Python
			// keywords.
			pythonInput.SetKeywords(0, python + " " + cython);


			// Setup the python output.
			pythonOutput.StyleResetDefault();
			pythonOutput.Styles[ScintillaNET.Style.Default].Font = "Consolas";
			pythonOutput.Styles[ScintillaNET.Style.Default].Size = 11;
			pythonOutput.StyleClearAll();
			// The Null lexer leaves output text unstyled. Keyboard input is blocked by the
			// pythonOutput key handlers rather than by ReadOnly.
			pythonOutput.Lexer = ScintillaNET.Lexer.Null;

			this.pythonOutput.Enabled = true;
			this.pythonOutput.ReadOnly = false;
			// Turns off Scintilla's built-in context menu on the output pane.
			this.pythonOutput.UsePopup(false);

			// Make sure the property rename is always false (used when creating new projects)
			_path = null;
			_initialText = string.Empty;
			_rename = false;
        }
        #endregion
        #region Class methods
        public void LoadDll(string filename)
		{
			ReadAssembly(filename);
		}

        /// <summary>
        /// Trims every trailing '*' from the owning control's Text, but only when _rename is false
        /// and the text contains "**".
        /// </summary>
        public void RemoveStars()
        {
            if (!_rename && this.pythonInput.Parent.Parent.Parent.Parent.Text.Contains("**"))
                this.pythonInput.Parent.Parent.Parent.Parent.Text = this.pythonInput.Parent.Parent.Parent.Parent.Text.TrimEnd(new char[] { '*' });
        }
        #endregion

        #region Scintilla events to pop up boxes or accept characters
        private void pythonInput_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Letters and digits mark the script as modified by appending "**" to the owning
			// control's Text, at most once while _rename stays true.
			if (char.IsLetter(e.KeyChar) | char.IsDigit(e.KeyChar) && !_rename)
			{
				_rename = true;
                this.pythonInput.Parent.Parent.Parent.Parent.Text = this.pythonInput.Parent.Parent.Parent.Parent.Text + "**";
			}

			// KeyDown runs before KeyPress, so CheckKeyPress may already have shown the list. This
			// step fills it again and places it with clamping.
			if (e.KeyChar=='.' && this.PopulateListBox())
			{
				System.Drawing.Point point = new System.Drawing.Point();
				point.X = this.pythonInput.PointXFromPosition(this.pythonInput.CurrentPosition)+10;
				point.Y = this.pythonInput.PointYFromPosition(this.pythonInput.CurrentPosition)+10;

				// The list is pushed left or up so it stays inside the editor. For example, with a
				// 179-wide list in a 363-wide editor and a caret at x 300, X becomes 310; since
				// 310+179 is at least 363, X becomes 184.
				if ((point.X+classItems.Size.Width)>=this.pythonInput.Size.Width)
				{
					point.X = this.pythonInput.Size.Width-classItems.Size.Width;
				}
				if ((point.Y+classItems.Size.Height)>=(this.pythonInput.Size.Height))
				{
					point.Y=this.pythonInput.Size.Height-classItems.Size.Height;
				}
				classItems.Location=point;
				classItems.Visible = true;
			}
		}

		private void pythonInput_KeyDown(object sender, KeyEventArgs e)
		{
			CheckKeyPress(sender,e);
        }
        #endregion
        #region Helper methods
        /// <summary>
        /// Builds the tree in one pass over the types. The hashtable maps each dotted namespace
        /// prefix to its node, so later types in a known namespace attach directly. Otherwise
        /// SearchTree finds the deepest existing prefix and the missing segments are created. Types
        /// with a null namespace are skipped. A load or GetTypes failure is shown in a message box
        /// and leaves whatever was built so far.
        /// </summary>
        private void ReadAssembly(string filename)
		{
		    Hashtable nsnHashTable = new Hashtable(); 

			treeViewItems.Nodes.Clear();
			treeViewItems.PathSeparator = ".";
			try
			{
				Assembly ass = Assembly.LoadFile(filename);
				Type[] typeList = ass.GetTypes();

				foreach(Type t in typeList)
				{
					if ( t.Namespace != null)
					{
						// Only this branch and the partial-match branch tag class nodes with
						// MemberTypes.Custom. Types whose namespace chain is created from the root
						// are left untagged.
						if (nsnHashTable.ContainsKey(t.Namespace))
						{
							TreeNode tn = (TreeNode)nsnHashTable[t.Namespace];
							tn = tn.Nodes.Add(t.Name);
							AddMembers(tn,t);
							if (t.IsClass)
							{
								tn.Tag = MemberTypes.Custom;
							}
						}
						else
						{
							TreeNode cutForTypeTn = null;
							this.nameSpaceNode = null;
							this.foundNode = false;
							currentPath = string.Empty;
							// With continueUntilFind false, the search stops at the first
							// non-matching last sibling, so nameSpaceNode ends as the deepest
							// existing prefix, or null.
							this.SearchTree(treeViewItems.Nodes,t.Namespace,false);
							if (null == nameSpaceNode)
							{
								// Creates the whole chain from a new root. For example, "A.B" adds
								// A, then B under it, and registers "A" and "A.B".
								string[] pathFragments = t.Namespace.Split('.');
								TreeNode tnA = treeViewItems.Nodes.Add(pathFragments[0]);
								string pathTestStringA = pathFragments[0];
								if (nsnHashTable.ContainsKey(pathTestStringA) == false)
								{
									nsnHashTable.Add(pathTestStringA, tnA);
								}
								for ( int pathSegmentsCount = 1; pathSegmentsCount < pathFragments.Length; pathSegmentsCount++)
								{
									tnA = tnA.Nodes.Add(pathFragments[pathSegmentsCount]);
									pathTestStringA += "." + pathFragments[pathSegmentsCount];
									if (nsnHashTable.ContainsKey(pathTestStringA) == false)
									{
										nsnHashTable.Add(pathTestStringA, tnA);
									}
								}
								cutForTypeTn = tnA.Nodes.Add(t.Name);
							}
							else
							{
								// Part matched, so the missing segments are added, under the
								// deepest matched node.
								string[] pathFragments = t.Namespace.Split('.');
								TreeNode temporaryTreeNode = null;
								if (!nsnHashTable.ContainsKey(t.Namespace))
								{
									temporaryTreeNode = nameSpaceNode;
									// nameSpaceNode.Level + 1 is the number of segments already in
									// the tree. For example, if A.B exists and the namespace is
									// "A.B.C", Level is 1, the key starts as "A.B", and only C is
									// added.
									string pathTestStringB = string.Join(".", pathFragments, 0, nameSpaceNode.Level + 1);
									for (int pathSegmentsCount = nameSpaceNode.Level + 1; pathSegmentsCount < pathFragments.Length; pathSegmentsCount++)
									{
										temporaryTreeNode = temporaryTreeNode.Nodes.Add(pathFragments[pathSegmentsCount]);
										pathTestStringB += "." + pathFragments[pathSegmentsCount];
										if (nsnHashTable.ContainsKey(pathTestStringB) == false)
										{
											nsnHashTable.Add(pathTestStringB, temporaryTreeNode);
										}
									}
									if (!nsnHashTable.ContainsKey(t.Namespace))
									{
										nsnHashTable.Add(t.Namespace, temporaryTreeNode);
									}
								}
								else
								{
									temporaryTreeNode = ((TreeNode)nsnHashTable[t.Namespace]);
								}
								if (temporaryTreeNode != null)
								{
									cutForTypeTn = temporaryTreeNode.Nodes.Add(t.Name);
									if (t.IsClass )
									{
										cutForTypeTn.Tag = MemberTypes.Custom;
									}
								}
							}
							if ( cutForTypeTn != null )
							{
								this.AddMembers(cutForTypeTn, t );
							}
						}
					}
				}
			}
			catch (System.Exception tE)
			{
				MessageBox.Show(tE.Message.ToString());
			}
		}

		/// <summary>
		/// Adds  methods, properties, fields, & other members of the type to the tree node.
		/// </summary>
		private void AddMembers(TreeNode treeNode, Type type)
		{
			// Add each public member that is neither a method nor a field.
			MemberInfo[] membInfo = type.GetMembers();

			// GetMembers returns public members only. Methods and fields are skipped here because
			// they are added below with extra detail. Each remaining node's Tag is its MemberType.
			for(int i=0 ;i<membInfo.Length; i++)
			{
				if ( membInfo[i].ReflectedType.IsPublic && membInfo[i].MemberType != System.Reflection.MemberTypes.Method && membInfo[i].MemberType!=MemberTypes.Field)
				{
					TreeNode tmp = treeNode.Nodes.Add(membInfo[i].Name);
					tmp.Tag = membInfo[i].MemberType;
				}
			}

			// Get any nested fields
			FieldInfo[] membFields = type.GetFields();
			// Fields get their own nodes, with the members of the field's type listed one level
			// down.
			if (membFields.Length>0)
			{
				AddFieldMembers(treeNode,type);
			}

			// Get all methods and add them to the tree.
			MethodInfo[] mthdInfo = type.GetMethods();

			// GetMethods includes inherited methods and property accessors, and each overload adds
			// another node with the same text.
			for (int j=0 ;j<mthdInfo.Length; j++)
			{
				TreeNode tmp = treeNode.Nodes.Add(mthdInfo[j].Name);

				// Add the parameters for this method as attributes to the tag.
				string paramTypes = string.Empty;
				ParameterInfo[] prmInfo = mthdInfo[j].GetParameters();

				for( int k=0; k<prmInfo.Length ;k++)
				{
					// Builds "Type name, Type name, " and then drops the final ", ". A
					// parameterless method gets an empty string, because the length test fails.
					paramTypes +=  prmInfo[k].ParameterType.ToString() + " " + prmInfo[k].Name + ", ";
				}
				if (paramTypes.Length>2)
				{
					paramTypes = paramTypes.Substring(0,paramTypes.Length-2);
				}
				tmp.Tag = paramTypes;
			}
		}

		/// <summary>
		/// Adds the fields of the type, and the members of each field's type, to the tree node.
		/// </summary>
		private void AddFieldMembers(TreeNode treeNode, Type type)
		{
			FieldInfo[] membInfo = type.GetFields();

			for(int i=0 ;i<membInfo.Length; i++)
			{
				// A field is always a field, so only ReflectedType.IsPublic decides between the
				// branches. The field type's members are expanded one level only.
				if ( membInfo[i].ReflectedType.IsPublic && membInfo[i].MemberType != System.Reflection.MemberTypes.Method)
				{
					TreeNode tmp = treeNode.Nodes.Add(membInfo[i].Name);
					MemberInfo[] fieldMembInfo = membInfo[i].FieldType.GetMembers();

					if (fieldMembInfo.Length>0)
					{
						for (int j = 0 ; j<fieldMembInfo.Length ; j++)
						{
							if (fieldMembInfo[j].ReflectedType.IsPublic && fieldMembInfo[j].MemberType !=MemberTypes.Field)
							{
								TreeNode tmp1 = tmp.Nodes.Add(fieldMembInfo[j].Name);
								tmp1.Tag = fieldMembInfo[j].MemberType;
							}
						}
					}
				}
				else
				{
					// Fields of a non-public enum are added without children, and their Tag holds
					// the name instead of a MemberType.
					if ( type.IsEnum )
					{
 						TreeNode tmp = treeNode.Nodes.Add(membInfo[i].Name);
						tmp.Tag = membInfo[i].Name;
 
					}
				}
			}
		}

		// Search the treeview to see if a path node is found.
		private void SearchTree(TreeNodeCollection treeNodes, string path, bool continueUntilFind)
		{
			// Each call consumes one dotted segment of path, appends it to currentPath and
			// descends into the matching child, leaving the deepest match in nameSpaceNode.
			// Callers must reset foundNode, nameSpaceNode and currentPath first. With
			// continueUntilFind false, a non-matching last sibling ends the whole search.
			if (foundNode == true ) return;

			// Example: for path "A.B" with an empty currentPath, this call matches "A" and
			// recurses with "B". The recursion then checks "A.B" against A's children.
			string wordFragment = string.Empty;
			int firstDot = 0;

			firstDot = path.IndexOf(".");

			if (firstDot != -1)
			{
				wordFragment = path.Substring(0,firstDot);
				if (currentPath != string.Empty)
				{
					currentPath = currentPath + "." + wordFragment;
				}
				else
				{
					currentPath = wordFragment;
				}

				path = path.Remove(0,firstDot+1);
			}
			else
			{
				// The last segment is always joined with a leading "."; with an empty currentPath
				// this gives ".X", which matches no node.
				currentPath = currentPath + "." + path;
			}

			for (int i = 0; i<treeNodes.Count ; i++)
			{
				// FullPath is compared with dotted text, so this depends on PathSeparator being
				// "."; ReadAssembly, FindNode and GetFullPath set it.
				if ( treeNodes[i].FullPath == currentPath )
				{
					if (continueUntilFind)
					{
						nameSpaceNode = treeNodes[i];
					}
					nameSpaceNode = treeNodes[i];
					SearchTree(treeNodes[i].Nodes, path, continueUntilFind);
				}
				else
				{
					if (!continueUntilFind && i == treeNodes.Count - 1)
					{
						foundNode = true;
						return ;
					}
				}
			}
		}

		/// <summary>
		/// This version required as the TreeNode.Find method messes around with contents of the TreeNode
		/// </summary>
		private void FindNode(string path, TreeNodeCollection treeNodes)
		{
		    // Depth-first search on FullPath. The return leaves only the current level, and outer
		    // levels keep scanning, so with duplicate paths such as method overloads a later match
		    // replaces findNodeResult.
		    for( int i=0; i<treeNodes.Count; i++)
			{
				treeNodes[i].TreeView.PathSeparator = ".";
				if (treeNodes[i].FullPath == path)
				{
					findNodeResult = treeNodes[i];
					return;
				}
				if (treeNodes[i].Nodes.Count>0)
				{
					// Search sub nodes.
					FindNode(path, treeNodes[i].Nodes);
				}
			}
		}

		/// <summary>
		/// Populates the list box for displaying the items
		/// </summary>
		private bool PopulateListBox()
		{
			// Returns true only when a node with children was found and the list was refilled.
			// Otherwise the old items stay and the caller does not show the list.
			bool returnBool = false;

			// Get the word at the current cursor position.
			string lastWord = GetLastWord();

			if (lastWord!=string.Empty)
			{
				// The first attempt treats the word as a path in the tree, such as "System.IO".
				fullPath = string.Empty;
				// Check the word for namespaces, and get the full namespace path.
				fullPath = GetFullPath(treeViewItems.Nodes, lastWord);
				// Find the corresponding tree node.
				findNodeResult = null;
				FindNode(fullPath, treeViewItems.Nodes);

				// Display the members for the corresponding found node.
				if (findNodeResult!=null)
				{
					classItems.Items.Clear();

					if (findNodeResult.Nodes.Count>0)
					{
						returnBool = true;

						// Wrap each node into a memberitem to allow for sorting.
						MemberItem[] itemsArray = new MemberItem[findNodeResult.Nodes.Count];

						for (int nodeCount=0; nodeCount<findNodeResult.Nodes.Count; nodeCount++)
						{
							MemberItem mi = new MemberItem();

							mi.DisplayText=findNodeResult.Nodes[nodeCount].Text;
							mi.Tag = findNodeResult.Nodes[nodeCount].Tag;
							itemsArray[nodeCount] = mi;
						}

						// Sort them.
						Array.Sort(itemsArray);
						// Add the member items to the display.
						for (int mp = 0; mp<itemsArray.Length; mp++)
						{
						  classItems.Items.Add(itemsArray[mp].DisplayText);
						}
					}

				}
				else
				{
					// The second attempt resolves an instance variable. If CheckForInstance finds
					// nothing it returns null, Trim throws, the empty catch swallows it, and
					// findNodeResult stays null.
					try
					{
						fullPath = string.Empty;
						// If a node cannot be found, and it is not a class check to see if it's a class instance.
						lastWord = CheckForInstance(lastWord);
						lastWord = lastWord.Trim();
						// Find the node based on the final full path search.
						fullPath = GetFullPath(treeViewItems.Nodes, lastWord);
						FindNode(fullPath, treeViewItems.Nodes);
					}
					catch
					{
					}

					if (findNodeResult!=null)
					{
						classItems.Items.Clear();

						if (findNodeResult.Nodes.Count>0)
						{
							returnBool = true;

							MemberItem[] itemsArray = new MemberItem[findNodeResult.Nodes.Count];
							for (int nodeCount=0; nodeCount<findNodeResult.Nodes.Count; nodeCount++)
							{
								MemberItem mi = new MemberItem();
								mi.DisplayText=findNodeResult.Nodes[nodeCount].Text;
								mi.Tag = findNodeResult.Nodes[nodeCount].Tag;
								itemsArray[nodeCount] = mi;
							}
							Array.Sort(itemsArray);

							for (int mp = 0; mp<itemsArray.Length; mp++)
							{
								classItems.Items.Add(itemsArray[mp].DisplayText);
							}
						}
					}
				}
			}
			return returnBool;
		}

		private string GetFullPath(TreeNodeCollection treeNodes, string path)
		{
			// Only the first segment is looked up in the tree; the rest is appended unchanged. For
			// example, "IO.File" with IO under System gives "System.IO" plus ".File", returning
			// "System.IO.File".
			int dotPosition = path.IndexOf('.');
			string remainder = string.Empty;

			if (dotPosition!=-1)
			{
				remainder = path.Remove(0,dotPosition);
				path = path.Substring(0,dotPosition);
			}

			for(int i=0; i<treeNodes.Count; i++)
			{
				treeNodes[i].TreeView.PathSeparator = ".";

				// The node's own name must equal the word, and the parent's full path is
				// prefixed. The last matching node visited sets fullPath.
				if (treeNodes[i].Text == path)
				{
					if (treeNodes[i].Parent != null)
					{
						string parentText = treeNodes[i].Parent.FullPath;
						fullPath = parentText + "." + path;
					}
					else
					{
						fullPath = path;
					}
				}
				else
				{
					if (treeNodes[i].Nodes.Count>0)
					{
						// The nested call's return value is dropped; a match inside it is reported
						// only through the fullPath field.
						GetFullPath(treeNodes[i].Nodes, path);
					}
				}
			}
			// When nothing matches, fullPath is still empty, so only the remainder is returned,
			// such as ".File".
			return fullPath+remainder;
		}

		/// <summary>
		/// Scans every script line that contains the first word part and ".Instance". The last
		/// matching line decides the result, and null is returned when no line matches.
		/// </summary>
		private string CheckForInstance(string word)
		{
			string fullPath = null;

			string[] lines = this.pythonInput.Text.Split("\n".ToCharArray(0,1));

			string[] wordPartsArray= word.Split(".".ToCharArray(0,1));
			for (int lineCount=0; lineCount<lines.Length; lineCount++)
			{
				if (lines[lineCount].Contains(wordPartsArray[0]) && lines[lineCount].Contains(".Instance"))
				{
					matchWord.Add(wordPartsArray[0]);
					// For "a = Foo.Bar.Instance" and the word "a.b", the right-hand side loses its
					// trailing '\r' and ".Instance", giving " Foo.Bar". Appending ".b" gives "
					// Foo.Bar.b", and the caller trims the leading space.
					string[] lineParts = lines[lineCount].Split("=".ToCharArray(0,1));
					lineParts[0] = lineParts[0].TrimStart("\n".ToCharArray(0,1));
					lineParts[0] = lineParts[0].Trim();

					if (lineParts[0] == wordPartsArray[0])
					{
						lineParts[1] = lineParts[1].TrimEnd("\r".ToCharArray(0,1));
						fullPath = lineParts[1].Replace(".Instance",string.Empty);

						matchWord.Add(fullPath);
					}
					else
					{
						// A line that mentions the word but does not assign it still sets the
						// result to the whole word.
						fullPath = word;
					}

					if (word.IndexOf('.')>0)
					{
						for (int i=1 ;i<wordPartsArray.Length ; i++)
						{
							fullPath = fullPath + "." + wordPartsArray[i];
						}
					}
				}
			}
			return fullPath;
		}

		/// <summary>
		/// Replaces the typed prefix before the caret with the selected list entry and moves the
		/// caret after it. For example, with typed "Po", caret at 20 and entry "Position", text 18
		/// to 20 is replaced and the caret goes to 26. Any exception, such as having no selection,
		/// is swallowed.
		/// </summary>
		private void SelectItem()
		{
			try
			{
				if (wordMatched)
				{
					int openTagPosition = this.pythonInput.CurrentPosition-typed.Length;
					int closeTagPosition = this.pythonInput.CurrentPosition;

					if (closeTagPosition >= this.pythonInput.Text.Length)
					{
						closeTagPosition= this.pythonInput.Text.Length;
					}

					string beforeCursor = this.pythonInput.Text.Substring(0,openTagPosition);
					string between = classItems.SelectedItem.ToString();
					string afterCursor = this.pythonInput.Text.Substring(closeTagPosition,this.pythonInput.Text.Length-closeTagPosition);

					this.pythonInput.Text = beforeCursor + between + afterCursor;
					this.pythonInput.GotoPosition(beforeCursor.Length+ between.Length);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Walks back from the caret until a space or newline, collecting characters in reverse.
		/// The delimiter is included, then reversed and trimmed away. For example, "x = foo.bar"
		/// with the caret at the end gives "foo.bar". Positions 0 and 1 give an empty string.
		/// </summary>
		private string GetLastWord()
		{
			string lastWord = string.Empty;
			int caretPosition = this.pythonInput.CurrentPosition;

			if (caretPosition>1)
			{
				string currentCharacter = string.Empty;
				char finalCh = '\x0000';
				while (finalCh!=' '&& finalCh !='\n' && caretPosition>0)
				{
					caretPosition--;
					currentCharacter=this.pythonInput.Text.Substring(caretPosition,1);
					finalCh = currentCharacter[0];
					lastWord = lastWord+finalCh;
				}
				// Make sure the string is in the correct order, as it was read backwards.
				char[] spaceArray = lastWord.ToCharArray();
				Array.Reverse(spaceArray);
				lastWord = new string(spaceArray);
			}
			return lastWord.Trim();
		}
        #endregion
        #region UI event handlers
        /// <summary>
        /// Runs on KeyDown, before the character reaches the editor. The character left of the
        /// caret is read only for the Backspace case.
        /// </summary>
        private void CheckKeyPress(object sender, KeyEventArgs e)
		{
			int curPos = this.pythonInput.CurrentPosition;
			string comparison = string.Empty;
			if (curPos > 0)
			{
				comparison = this.pythonInput.Text.Substring(curPos - 1,1);
			}

			// KeyData includes modifiers, so only an unmodified period key gets here.
			if (e.KeyData == Keys.OemPeriod)								
			{
				if (classItems.Visible == false)
				{	
					if (this.PopulateListBox())
					{
						System.Drawing.Point point = new System.Drawing.Point();
						point.X = this.pythonInput.PointXFromPosition(this.pythonInput.CurrentPosition)+10;
						point.Y = this.pythonInput.PointYFromPosition(this.pythonInput.CurrentPosition)+10;

						classItems.Location=point;
						classItems.BringToFront();
						classItems.Show();
					}
				}
				else
				{
					// While the list is open, a period first inserts the current choice. The
					// repeated call then finds the list hidden and opens it for the new word.
					// typed is cleared only after that call.
					classItems.Hide();
					SelectItem();
					this.CheckKeyPress(sender,e);
					typed = string.Empty;
				}
			}
			else if (e.KeyCode == Keys.Back)									
			{
				if (typed.Length >0)
				{
					typed=typed.Substring(0,typed.Length-1);
				}
				// Deleting the period that opened the list closes it.
				if (comparison == ".")
				{
					classItems.Hide();
				}
			}
			else if (e.KeyCode == Keys.Up)										
			{
				if (classItems.Visible)
				{
					wordMatched = true;
					if (classItems.SelectedIndex>0)
					{
						classItems.SelectedIndex = classItems.SelectedIndex-1;
					}
					// Marking the key handled keeps the arrow from moving the editor caret, and
					// setting wordMatched lets Return or Tab insert the chosen item.
					e.Handled = true;
				}
			}
			else if (e.KeyCode == Keys.Down)									
			{
				if (classItems.Visible)
				{
					wordMatched = true;
					if (classItems.SelectedIndex<(classItems.Items.Count-1))
					{
						classItems.SelectedIndex = classItems.SelectedIndex+1;
					}
					e.Handled = true;
				}
			}
			else if (e.KeyCode == Keys.D9)
			{
                // The search result is not read here.
                if (this.classItems.Visible)
                {
                    string lastWord = GetLastWord();
                    this.foundNode = false;
                    this.nameSpaceNode = null;
                    currentPath = string.Empty;
                    this.SearchTree(treeViewItems.Nodes, lastWord, true);
                }
			}
			else
			{
				if (classItems.Visible)
				{
					// Process Keys
					bool isAlphaNumeric = false;
					// Key values 48 to 122 count, apart from 58 to 64 and 91 to 96. For example,
					// the A key gives 65 and is appended as 'A', and matching ignores case.
					if ( e.KeyValue >=48 && e.KeyValue <=122)
					{
						isAlphaNumeric=true;
					}
					if ( (e.KeyValue >=58 && e.KeyValue <=64) || (e.KeyValue >=91 && e.KeyValue <=96) || ( e.KeyValue > 122) )
					{
						isAlphaNumeric = false;
					}

					if (isAlphaNumeric==true)
					{
						char keyCharacter = (char) e.KeyValue ;
						this.typed = this.typed+keyCharacter;
						wordMatched = false;

						for ( int i = 0 ; i< classItems.Items.Count; i++)
						{
							if (classItems.Items[i].ToString().ToLower().StartsWith(typed.ToLower()))
							{
								wordMatched = true;
								this.classItems.SelectedIndex = i;
								break;
							}
						}
					}
					else
					{
						// These keys insert the selection and are swallowed. Every other
						// non-alphanumeric key just closes the list.
						if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Tab || e.KeyCode == Keys.Space)
						{
							this.SelectItem();
							typed = string.Empty;
							wordMatched = false;
							e.Handled = true;
						}
						classItems.Hide();
					}
				}
			}
		}

		private void classItems_DoubleClick(object sender, EventArgs e)
		{
			// A double-click commits only a single selection, forcing wordMatched so SelectItem
			// inserts it, and then clears the flag again.
			if (this.classItems.SelectedItems.Count==1)
			{
				this.wordMatched = true;
				this.SelectItem();
				this.classItems.Hide();
				this.pythonInput.Focus();
				this.wordMatched = false;
			}
		}

		/// <summary>
		/// Focus goes back to the editor so typing continues in the script while the list is open.
		/// </summary>
		private void classItems_KeyDown(object sender, KeyEventArgs e)
		{
			this.pythonInput.Focus();
		}

		private void classItems_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.pythonInput.Focus();
		}

		/// <summary>
		/// Any click in the editor closes the list without inserting.
		/// </summary>
		private void pythonInput_MouseDown(object sender, MouseEventArgs e)
		{
			this.classItems.Visible = false;
		}

		/// <summary>
		/// Swallowing every character keeps the output pane from being typed into.
		/// </summary>
		private void pythonOutput_KeyPress(object sender, KeyPressEventArgs e)
		{
			e.Handled = true;
		}

		private void pythonOutput_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyValue != 67 )   // only the C key passes, so ^C can copy
			{
				e.Handled = true; }
		}
        #endregion

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
        {
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.scSplitter = new System.Windows.Forms.SplitContainer();
			this.classItems = new System.Windows.Forms.ListBox();
			this.pythonInput = new ScintillaNET.Scintilla();
			this.pythonOutput = new ScintillaNET.Scintilla();
			((System.ComponentModel.ISupportInitialize)(this.scSplitter)).BeginInit();
			this.scSplitter.Panel1.SuspendLayout();
			this.scSplitter.Panel2.SuspendLayout();
			this.scSplitter.SuspendLayout();
			this.SuspendLayout();
			// 
			// scSplitter
			// 
			this.scSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.scSplitter.Location = new System.Drawing.Point(0, 0);
			this.scSplitter.Name = "scSplitter";
			this.scSplitter.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// scSplitter.Panel1
			// 
			this.scSplitter.Panel1.Controls.Add(this.classItems);
			this.scSplitter.Panel1.Controls.Add(this.pythonInput);
			this.scSplitter.Panel1MinSize = 100;
			// 
			// scSplitter.Panel2
			// 
			this.scSplitter.Panel2.Controls.Add(this.pythonOutput);
			this.scSplitter.Panel2MinSize = 80;
			this.scSplitter.Size = new System.Drawing.Size(363, 234);
			this.scSplitter.SplitterDistance = 152;
			this.scSplitter.SplitterWidth = 2;
			this.scSplitter.TabIndex = 5;
			// 
			// classItems
			// 
			this.classItems.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.classItems.FormattingEnabled = true;
			this.classItems.ItemHeight = 15;
			this.classItems.Location = new System.Drawing.Point(168, 6);
			this.classItems.Name = "classItems";
			this.classItems.Size = new System.Drawing.Size(179, 109);
			this.classItems.TabIndex = 2;
			this.classItems.Visible = false;
			this.classItems.SelectedIndexChanged += new System.EventHandler(this.classItems_SelectedIndexChanged);
			this.classItems.DoubleClick += new System.EventHandler(this.classItems_DoubleClick);
			this.classItems.KeyDown += new System.Windows.Forms.KeyEventHandler(this.classItems_KeyDown);
			// 
			// pythonInput
			// 
			this.pythonInput.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pythonInput.Lexer = ScintillaNET.Lexer.Python;
			this.pythonInput.Location = new System.Drawing.Point(0, 0);
			this.pythonInput.Name = "pythonInput";
			this.pythonInput.ScrollWidth = 100;
			this.pythonInput.Size = new System.Drawing.Size(363, 152);
			this.pythonInput.TabIndex = 3;
			this.pythonInput.KeyDown += new System.Windows.Forms.KeyEventHandler(this.pythonInput_KeyDown);
			this.pythonInput.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.pythonInput_KeyPress);
			this.pythonInput.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pythonInput_MouseDown);
			// 
			// pythonOutput
			// 
			this.pythonOutput.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pythonOutput.Lexer = ScintillaNET.Lexer.Null;
			this.pythonOutput.Location = new System.Drawing.Point(0, 0);
			this.pythonOutput.Name = "pythonOutput";
			this.pythonOutput.ScrollWidth = 100;
			this.pythonOutput.Size = new System.Drawing.Size(363, 80);
			this.pythonOutput.TabIndex = 0;
			this.pythonOutput.KeyDown += new System.Windows.Forms.KeyEventHandler(this.pythonOutput_KeyDown);
			this.pythonOutput.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.pythonOutput_KeyPress);
			// 
			// InputWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.scSplitter);
			this.Name = "InputWindow";
			this.Size = new System.Drawing.Size(363, 234);
			this.scSplitter.Panel1.ResumeLayout(false);
			this.scSplitter.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.scSplitter)).EndInit();
			this.scSplitter.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
    }
}
