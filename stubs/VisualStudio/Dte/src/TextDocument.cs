// Stand-in for Visual Studio's text editor: an open file's text, edited through edit points and written back on Close.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using EnvDTE;
using EnvDTE80;

namespace VisualStudio.Dte
{
	/// <summary>
	/// An open file. Its text keeps the lines apart with "\n" (a line break counts as one character)
	/// and goes back to disk, with the file's own line breaks, on Close(vsSaveChangesYes).
	/// </summary>
	public class OpenDocument : Document
	{
		DiskProject _project;
		string _path;
		string _newLine;
		internal string Text;
		internal List<TextEditPoint> Points = new List<TextEditPoint>();

		public OpenDocument(DiskProject project, string path)
		{
			_project = project;
			_path = path;
			string text = File.ReadAllText(path);
			_newLine = text.Contains("\r\n") ? "\r\n" : "\n";
			Text = text.Replace("\r\n", "\n");
		}

		public string FullName { get { return _path; } }

		public object Object(string ModelKind)
		{
			if ("TextDocument" != ModelKind)
				throw new NotImplementedException();
			return new TextBuffer(this);
		}

		public void Close(vsSaveChanges Save)
		{
			// Any value but vsSaveChangesYes drops the edits here, whereas in Visual Studio
			// vsSaveChangesPrompt asks the user whether to save.
			if (vsSaveChanges.vsSaveChangesYes == Save)
				File.WriteAllText(_path, Text.Replace("\n", _newLine));
			_project.CloseDocument(_path);
		}

		/// <summary>
		/// Deletes count characters (fewer at the end of the text) from the index; the edit points
		/// after them move back with the text, those inside go to the index.
		/// </summary>
		internal void Delete(int index, int count)
		{
			count = Math.Min(count, Text.Length - index);
			Text = Text.Remove(index, count);
			foreach (TextEditPoint point in Points)
			{
				if (point.Index > index)
					point.Index = Math.Max(index, point.Index - count);
			}
		}

		#region Members no job reaches

		public DTE DTE { get { throw new NotImplementedException(); } }
		public string Kind { get { throw new NotImplementedException(); } }
		public Documents Collection { get { throw new NotImplementedException(); } }
		public Window ActiveWindow { get { throw new NotImplementedException(); } }
		public string Name { get { throw new NotImplementedException(); } }
		public string Path { get { throw new NotImplementedException(); } }
		public bool ReadOnly { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public bool Saved { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public Windows Windows { get { throw new NotImplementedException(); } }
		public ProjectItem ProjectItem { get { throw new NotImplementedException(); } }
		public object Selection { get { throw new NotImplementedException(); } }
		public object get_Extender(string ExtenderName) { throw new NotImplementedException(); }
		public object ExtenderNames { get { throw new NotImplementedException(); } }
		public string ExtenderCATID { get { throw new NotImplementedException(); } }
		public int IndentSize { get { throw new NotImplementedException(); } }
		public string Language { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int TabSize { get { throw new NotImplementedException(); } }
		public string Type { get { throw new NotImplementedException(); } }
		public void Activate() { throw new NotImplementedException(); }
		public Window NewWindow() { throw new NotImplementedException(); }
		public bool Redo() { throw new NotImplementedException(); }
		public bool Undo() { throw new NotImplementedException(); }
		public vsSaveStatus Save(string FileName) { throw new NotImplementedException(); }
		public void PrintOut() { throw new NotImplementedException(); }
		public void ClearBookmarks() { throw new NotImplementedException(); }
		public bool MarkText(string Pattern, int Flags) { throw new NotImplementedException(); }
		public bool ReplaceText(string FindText, string ReplaceText, int Flags) { throw new NotImplementedException(); }

		#endregion
	}

	public class TextBuffer : TextDocument
	{
		OpenDocument _document;

		public TextBuffer(OpenDocument document)
		{
			_document = document;
		}

		/// <summary>
		/// An edit point at the text point, or at the start of the text when it is null.
		/// </summary>
		public EditPoint CreateEditPoint(TextPoint TextPoint)
		{
			return new TextEditPoint(_document, (null == TextPoint) ? 0 : TextPoint.AbsoluteCharOffset - 1);
		}

		#region Members no job reaches

		public DTE DTE { get { throw new NotImplementedException(); } }
		public Document Parent { get { throw new NotImplementedException(); } }
		public TextSelection Selection { get { throw new NotImplementedException(); } }
		public TextPoint StartPoint { get { throw new NotImplementedException(); } }
		public TextPoint EndPoint { get { throw new NotImplementedException(); } }
		public string Language { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Type { get { throw new NotImplementedException(); } }
		public int IndentSize { get { throw new NotImplementedException(); } }
		public int TabSize { get { throw new NotImplementedException(); } }
		public void ClearBookmarks() { throw new NotImplementedException(); }
		public bool MarkText(string Pattern, int vsFindOptionsValue) { throw new NotImplementedException(); }
		public bool ReplacePattern(string Pattern, string Replace, int vsFindOptionsValue, ref TextRanges Tags) { throw new NotImplementedException(); }
		public bool ReplaceText(string FindText, string ReplaceText, int vsFindOptionsValue) { throw new NotImplementedException(); }
		public void PrintOut() { throw new NotImplementedException(); }

		#endregion
	}

	/// <summary>
	/// A position in an open document's text that moves with the edits made before it.
	/// Offsets, lines and columns count from 1.
	/// </summary>
	public class TextEditPoint : EditPoint2
	{
		OpenDocument _document;
		internal int Index;

		public TextEditPoint(OpenDocument document, int index)
		{
			_document = document;
			Index = index;
			document.Points.Add(this);
		}

		public int AbsoluteCharOffset { get { return Index + 1; } }

		public int Line
		{
			get { return _document.Text.Substring(0, Index).Split('\n').Length; }
		}

		public int LineLength
		{
			get
			{
				int start = (0 == Index) ? 0 : _document.Text.LastIndexOf('\n', Index - 1) + 1;
				int end = _document.Text.IndexOf('\n', start);
				return ((0 > end) ? _document.Text.Length : end) - start;
			}
		}

		public void MoveToAbsoluteOffset(int Offset)
		{
			Index = Offset - 1;
		}

		public void MoveToLineAndOffset(int Line, int Offset)
		{
			int start = 0;
			for (int line = 1; line < Line; line++)
				start = _document.Text.IndexOf('\n', start) + 1;
			Index = start + Offset - 1;
		}

		/// <summary>
		/// Finds the pattern (a .NET regular expression with vsFindOptionsRegularExpression, else plain
		/// text; ignoring case without vsFindOptionsMatchCase) from here on. On a match this point moves
		/// to its start and EndPoint is set to its end; otherwise nothing moves.
		/// </summary>
		public bool FindPattern(string Pattern, int vsFindOptionsValue, ref EditPoint EndPoint, ref TextRanges Tags)
		{
			// Only the match case and regular expression flags count here; other vsFindOptions
			// such as vsFindOptionsMatchWholeWord or vsFindOptionsBackwards are ignored, unlike in
			// Visual Studio.
			RegexOptions options = RegexOptions.Multiline;
			if (0 == (vsFindOptionsValue & (int)vsFindOptions.vsFindOptionsMatchCase))
				options |= RegexOptions.IgnoreCase;
			if (0 == (vsFindOptionsValue & (int)vsFindOptions.vsFindOptionsRegularExpression))
				Pattern = Regex.Escape(Pattern);
			Match match = new Regex(Pattern, options).Match(_document.Text, Index);
			if (!match.Success)
				return false;
			Index = match.Index;
			EndPoint = new TextEditPoint(_document, match.Index + match.Length);
			return true;
		}

		/// <summary>
		/// Deletes the count of characters from here on.
		/// </summary>
		public void Delete(object PointOrCount)
		{
			// Only a count works here: a TextPoint, which EnvDTE's EditPoint.Delete also accepts
			// to delete up to that point, fails the int cast.
			_document.Delete(Index, (int)PointOrCount);
		}

		#region Members no job reaches

		public DTE DTE { get { throw new NotImplementedException(); } }
		public TextDocument Parent { get { throw new NotImplementedException(); } }
		public int LineCharOffset { get { throw new NotImplementedException(); } }
		public int DisplayColumn { get { throw new NotImplementedException(); } }
		public bool AtEndOfDocument { get { throw new NotImplementedException(); } }
		public bool AtStartOfDocument { get { throw new NotImplementedException(); } }
		public bool AtEndOfLine { get { throw new NotImplementedException(); } }
		public bool AtStartOfLine { get { throw new NotImplementedException(); } }
		public bool EqualTo(TextPoint Point) { throw new NotImplementedException(); }
		public bool LessThan(TextPoint Point) { throw new NotImplementedException(); }
		public bool GreaterThan(TextPoint Point) { throw new NotImplementedException(); }
		public bool TryToShow(vsPaneShowHow How, object PointOrCount) { throw new NotImplementedException(); }
		public CodeElement get_CodeElement(vsCMElement Scope) { throw new NotImplementedException(); }
		public EditPoint CreateEditPoint() { throw new NotImplementedException(); }
		public void CharLeft(int Count) { throw new NotImplementedException(); }
		public void CharRight(int Count) { throw new NotImplementedException(); }
		public void EndOfLine() { throw new NotImplementedException(); }
		public void StartOfLine() { throw new NotImplementedException(); }
		public void EndOfDocument() { throw new NotImplementedException(); }
		public void StartOfDocument() { throw new NotImplementedException(); }
		public void WordLeft(int Count) { throw new NotImplementedException(); }
		public void WordRight(int Count) { throw new NotImplementedException(); }
		public void LineUp(int Count) { throw new NotImplementedException(); }
		public void LineDown(int Count) { throw new NotImplementedException(); }
		public void MoveToPoint(TextPoint Point) { throw new NotImplementedException(); }
		public void SetBookmark() { throw new NotImplementedException(); }
		public void ClearBookmark() { throw new NotImplementedException(); }
		public bool NextBookmark() { throw new NotImplementedException(); }
		public bool PreviousBookmark() { throw new NotImplementedException(); }
		public void PadToColumn(int Column) { throw new NotImplementedException(); }
		/// <summary>
		/// Insert and the other editing calls of this region throw here, whereas EnvDTE's edit
		/// points insert, copy and replace text; so edit points in this stub move only for
		/// deletions.
		/// </summary>
		public void Insert(string Text) { throw new NotImplementedException(); }
		public void InsertFromFile(string File) { throw new NotImplementedException(); }
		public string GetText(object PointOrCount) { throw new NotImplementedException(); }
		public string GetLines(int Start, int ExclusiveEnd) { throw new NotImplementedException(); }
		public void Copy(object PointOrCount, bool Append) { throw new NotImplementedException(); }
		public void Cut(object PointOrCount, bool Append) { throw new NotImplementedException(); }
		public void Paste() { throw new NotImplementedException(); }
		public bool ReadOnly(object PointOrCount) { throw new NotImplementedException(); }
		public bool ReplacePattern(TextPoint Point, string Pattern, string Replace, int vsFindOptionsValue, ref TextRanges Tags) { throw new NotImplementedException(); }
		public void Indent(TextPoint Point, int Count) { throw new NotImplementedException(); }
		public void Unindent(TextPoint Point, int Count) { throw new NotImplementedException(); }
		public void SmartFormat(TextPoint Point) { throw new NotImplementedException(); }
		public void OutlineSection(object PointOrCount) { throw new NotImplementedException(); }
		public void ReplaceText(object PointOrCount, string Text, int Flags) { throw new NotImplementedException(); }
		public void ChangeCase(object PointOrCount, vsCaseOptions How) { throw new NotImplementedException(); }
		public void DeleteWhitespace(vsWhitespaceOptions Direction) { throw new NotImplementedException(); }
		public void InsertNewLine(int Count) { throw new NotImplementedException(); }

		#endregion
	}
}
