/*
 * Base for document objects. It gives each object a sequential ID, a name and a comment, and a set
 * of change flags that setters raise and broadcastAnnouncements turns into document notifications
 * through announce before clearing them. Text flows from eatText to readText, which splits it into
 * statements, lowercases each command word and dispatches it to readCmd. Subclasses extend readCmd
 * and writeText and fall back to this class for commands they don't know. Edits are bracketed by
 * startChange, which waits for the document's compute, and endChange, which broadcasts.
 */
using System;
using System.Text;

namespace BiotSavart
{
	public class BiotObject : SelectableObject
	{
		/// <summary>
		/// Taken from a static counter bumped on each construction, so the first object gets 1; the
		/// same number serves as the OpenGL name.
		/// </summary>
		private int _uniqueID;				// unique identifier for each object
		protected BiotDoc _biotDoc;
		protected string _text;
		protected string _commentText;
		/// <summary>
		/// Flags raised between a start and end call and consumed by broadcastAnnouncements; only
		/// subclasses such as BiotEntity announce _looksDifferent and _changeVisible.
		/// </summary>
		protected bool _feelsDifferent;
		protected bool _looksDifferent;
		protected bool _subtleChange;
		protected bool _changeVisible;
		protected bool _dynamicChange;
		protected Editor.BiotObjectEditor _editor;
		protected bool _drawBoundingBox;

		private static int lastUniqueID = 0;
		/// <summary>
		/// While true, readCmd accepts unrecognised commands instead of failing the whole read.
		/// </summary>
		protected static bool ignoreUnknownCommand = true;

		public enum Change
		{
			NoChange,
			LooksDifferent,
			FeelsDifferent,
			SubtleChange,
			GraphicsSync,
			PlotDifferent,
			Dynamic
		}

		public BiotObject()
		{
			_uniqueID = ++lastUniqueID;

			setName("a BiotObject");
		}

		~BiotObject()
		{
		}

		public int uniqueID()
		{
			return _uniqueID;
		}

		public int nameForOpenGL()
		{
			return _uniqueID;
		}

		public string objectType()
		{
			return this.GetType().Name;
		}

		public virtual void broadcastAnnouncements()
		{
			// Announces in the order Dynamic, SubtleChange, FeelsDifferent. Each flag is cleared
			// even with no document attached, so changes made before setBiotDoc are never
			// reported.
			if (_dynamicChange)
				announce(Change.Dynamic);
			_dynamicChange = false;
			if (_subtleChange)
				announce(Change.SubtleChange);
			_subtleChange = false;
			if (_feelsDifferent)
				announce(Change.FeelsDifferent);
			_feelsDifferent = false;
		}

		protected void announce(Change reason)
		{
			if (_biotDoc != null)
			{
				_biotDoc.objectChanged(this, reason);
			}
		}

		public override void setName(string newName)
		{
			base.setName(newName);
			// Announces on every call, even when the name is unchanged.
			announce(Change.SubtleChange);
		}

		public virtual void recomputeIsComplete()
		{
		}

		public override void edit()
		{
			if (_editor != null)
			{
				_editor.showForm();
				return;
			}
			// Clearing _text makes appendTextToMutableString regenerate the text from writeText.
			_text = null;
			makeEditor();
		}

		public void editNew()
		{
			edit();
		}

		public virtual void makeEditor()
		{
		}

		public virtual void closeEditor()
		{
			if (_editor != null)
			{
				_editor.close();
				_editor = null;
			}
		}

		public virtual ReadTextResult eatText(string newText)
		{
			// Stores and parses the text, then recurses with null to clear _text; that inner call
			// returns Success at the null check. A null argument only clears _text.
			if (newText != _text)
				_text = newText;
			if (_text == null)
				return ReadTextResult.Success;
			ReadTextResult result = readText(new RSScanner(_text));
			eatText(null);
			return result;
		}

		public virtual void startChange()
		{
			if (_biotDoc != null)
				_biotDoc.waitForCompute();	// an editor's change waits for the compute that reads this object
		}

		public virtual void endChange()
		{
			broadcastAnnouncements();
		}

		public virtual void startDefinition()
		{
		}

		public virtual void endDefinition()
		{
			broadcastAnnouncements();
		}

		// ways to find out abut me

		public string commentText()
		{
			return _commentText;
		}

		public void setCommentText(string newCommentText)
		{
			// StringUtilities.Equivalent decides sameness, so setting an equal comment raises no
			// flag.
			if (StringUtilities.Equivalent(newCommentText, _commentText))
				return;
			_commentText = newCommentText;
			_subtleChange = true;
		}

		public void appendTextToMutableString(StringBuilder destination)
		{
			// Pending unparsed text takes precedence over regenerating it from the fields.
			if (_text != null)
				destination.Append(_text);
			else
				writeText(destination);
		}

		public virtual ReadTextResult readText(RSScanner scanner)
		{
			string singleCommandString;

			// Each statement is scanned on its own, and one that doesn't start with an
			// alphanumeric word is skipped. A failing command stops the read, but endDefinition
			// still broadcasts whatever earlier commands flagged.
			startDefinition();
			while (scanner.scanBiotSavartStatementIntoString(out singleCommandString))
			{
				string cmd;
				RSScanner singleCommandScanner = new RSScanner(singleCommandString);
				if (singleCommandScanner.scanCharactersFromSet(RSCharacterSet.alphanumericCharacterSet(), out cmd))
				{
					cmd = cmd.ToLower();
					singleCommandScanner.scanCharactersFromSet(RSCharacterSet.whitespaceCharacterSet());
					if (readCmd(cmd, singleCommandScanner) == ReadTextResult.Fail)
					{
						Console.WriteLine("failed reading command {0}", cmd);
						endDefinition();
						return ReadTextResult.Fail;
					}
				}
			}

			// Both flags are raised after every successful read, because several readCmd handlers
			// write fields without raising them.
			_looksDifferent=_feelsDifferent=true;

			endDefinition();
			return ReadTextResult.Success;
		}

		public virtual ReadTextResult readCmd(string cmd, RSScanner scanner)
		{
			if (cmd == "name")
			{
				string s;
				if (!scanner.scanBiotSavartStringIntoString(out s))
					return ReadTextResult.Fail;
				setName(s);
			}
			else if (cmd == "comment")
			{
				// Stored directly, without setting _subtleChange.
				if (!scanner.scanBiotSavartStringIntoString(out _commentText))
					return ReadTextResult.Fail;
			}  
			else 
			{
				if (ignoreUnknownCommand)
					return ReadTextResult.Success;
				else
					return ReadTextResult.Fail;
			}
			return ReadTextResult.Success;
		}

		public string packagedVersionOfString(string s)
		{
			// in a text string, use {} to hide all characters inside from the
			// string scannder.  \{ and \} act like { and } but are not parsed
			// for nesting depth.
			StringBuilder sb = new StringBuilder(s);
			// Example: a{b} becomes a\{b\}, which the scanner reads without changing its brace
			// depth.
			sb.Replace("{", @"\{");
			sb.Replace("}", @"\}");
			return sb.ToString();
		}
		
		public string safeVersionOfName(string name)
		{
			StringBuilder sb = new StringBuilder(name);
			// Names lose their braces instead, e.g. a{b} becomes a[b], so a name can sit inside
			// the braces writeText puts around it.
			sb.Replace("{", "[");
			sb.Replace("}", "]");
			return sb.ToString();
		}

		public virtual void writeText(StringBuilder destination)
		{
			// The doubled braces are literal in AppendFormat, so this writes the name wrapped in
			// braces.
			destination.AppendFormat("name {{{0}}}\n", safeVersionOfName(name()));
			if (_commentText != null)
			{
				destination.Append("comment {");
				destination.Append(packagedVersionOfString(_commentText));
				destination.Append("}\n");
			}
		}


		public Editor.BiotObjectEditor editor()
		{
			return _editor;
		}

		public void setEditor(Editor.BiotObjectEditor newEditor)
		{
			_editor = newEditor;
		}

		public void setBiotDoc(BiotDoc aBiotDoc)
		{
			_biotDoc = aBiotDoc;
		}
	}
}
