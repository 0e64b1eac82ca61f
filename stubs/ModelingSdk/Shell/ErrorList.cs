// Stand-in for Visual Studio's error list as the DSL modeling SDK fills it: the host offers an ErrorList service and
// reads its items; serialization messages and validation messages become items.
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling.Validation;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	public class ErrorList
	{
		private readonly List<ErrorListItem> _items = new List<ErrorListItem>();

		public List<ErrorListItem> Items
		{
			get { return _items; }
		}
	}

	public class ErrorListItem
	{
		private readonly bool _isError;
		private readonly string _text;

		public ErrorListItem(bool isError, string text)
		{
			_isError = isError;
			_text = text;
		}

		public bool IsError
		{
			get { return _isError; }
		}

		public string Text
		{
			get { return _text; }
		}

		public override string ToString()
		{
			return (_isError ? "Error: " : "Warning: ") + _text;
		}
	}

	public class SerializationErrorListItem : ErrorListItem
	{
		public SerializationErrorListItem(IServiceProvider serviceProvider, SerializationMessage message)
			: base(SerializationMessageKind.Error == message.Kind, message.Message)
		{
		}
	}

	/// <summary>
	/// Puts each validation message into the host's error list; Dispose takes them out again.
	/// </summary>
	public class ErrorListObserver : ValidationMessageObserver, IDisposable
	{
		private readonly ErrorList _errorList;
		private readonly List<ErrorListItem> _added = new List<ErrorListItem>();

		public ErrorListObserver(IServiceProvider serviceProvider)
		{
			_errorList = serviceProvider.GetService(typeof(ErrorList)) as ErrorList;
		}

		protected override void OnValidationMessageAdded(ValidationMessage addedMessage)
		{
			base.OnValidationMessageAdded(addedMessage);
			if (null == _errorList) return;
			ErrorListItem item = new ErrorListItem(ValidationMessageKind.Error == addedMessage.Kind, addedMessage.Description);
			_added.Add(item);
			_errorList.Items.Add(item);
		}

		public void Dispose()
		{
			foreach (ErrorListItem item in _added) _errorList.Items.Remove(item);
			_added.Clear();
		}
	}

	/// <summary>
	/// The validation controller of a document; it names the tool window that would show the
	/// element of a message, which the stand-in host does not open.
	/// </summary>
	public class VsValidationController : ValidationController
	{
		public VsValidationController(IServiceProvider serviceProvider, Type toolWindowType)
		{
		}
	}
}
