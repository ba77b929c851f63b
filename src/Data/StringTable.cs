/*
 * Holds one row of a text table with a remark and a text string, each raising change notifications
 * only on real changes. After parsing, during play, the text goes through StringTool.Replace and
 * is stored back through the Text setter.
 */
using FileHelpers;
using Fenratro.Resource;
using Fenratro.Utility;
using System.Diagnostics;
using UnityEngine;

namespace Fenratro.Data
{
	public class StringTable : Item, IAfterItemParse
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string remark;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string text;

		[DisplayName("備註")]
		[FieldOrder(10)]
		public string Remark
		{
			get { return remark; }
			set
			{
				if (string.Equals(remark, value, System.StringComparison.Ordinal)) return;
				remark = value;
				OnPropertyChanged(nameof(Remark));
			}
		}

		[DisplayName("文字")]
		[FieldOrder(20)]
		public string Text
		{
			get { return text; }
			set
			{
				if (string.Equals(text, value, System.StringComparison.Ordinal)) return;
				text = value;
				OnPropertyChanged(nameof(Text));
			}
		}

		public void OnAfterItemParse(IResourceProvider res, IDataProvider data)
		{
			// When the application is not playing, such as in the editor, the raw text is kept
			// unchanged.
			if (!Application.isPlaying) return;
			//執行文字通用取代
			Text = StringTool.Replace(Text, false);
		}
	}
}
