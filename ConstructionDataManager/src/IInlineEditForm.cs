/*
 * Declares save, OK, cancel and tab-navigation events, plus a call that focuses the last control.
 */
using System;

namespace ConstructionDataManager
{
	internal interface IInlineEditForm
	{
		event EventHandler SaveValue;

		event EventHandler OKClick;
		event EventHandler CancelClick;
		event EventHandler TabClicked;
		event EventHandler BackTabClicked;
		void FocusLastControl();
	}
}
