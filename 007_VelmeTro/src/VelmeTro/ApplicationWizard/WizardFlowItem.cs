/*
 * A plain state holder for one step of the flow bar. It stores the text, the flags and the
 * geometry that other code lays out and reads. It has no logic, no validation and no change
 * notification, so whoever sets a property must trigger any redraw.
 */
using System;
using System.Drawing;

namespace VelmeTro.ApplicationWizard
{
	/// <summary>
	/// One step tab of the wizard's flow bar: its text, step number and state, and the areas the
	/// flow bar laid out for it.
	/// </summary>
	public class WizardFlowItem : IFlowItem
	{
		#region Attributes
		/// <summary>
		/// Starts as an empty string, so Text is never null unless a caller sets it that way.
		/// </summary>
		private string		m_Text = string.Empty;
		private bool		m_bAttention = false;
		private bool		m_bActive = false;
		private bool		m_bDisabled = false;
		private int			m_nIndex = 0;
		/// <summary>
		/// All regions stay null until assigned. This class never creates or disposes them; it only
		/// holds the references it is given.
		/// </summary>
		private Region		m_RegionTop = null;
		private Region		m_RegionActiveTop = null;
		private Region		m_RegionBottom = null;
		/// <summary>
		/// Stays Rectangle.Empty until the item has been laid out.
		/// </summary>
		private Rectangle	m_LabelRectangle = Rectangle.Empty;
		private Region		m_RegionClick = null;
		private bool		m_bMouseOver = false;
		#endregion

		#region IFlowItem
		public string Text					{ get { return m_Text; } set { m_Text = value; } }
		public bool Attention				{ get { return m_bAttention; } set { m_bAttention = value; } }
		public bool Active					{ get { return m_bActive; } set { m_bActive = value; } }
		public bool Disabled				{ get { return m_bDisabled; } set { m_bDisabled = value; } }
		/// <summary>The step number of the item.</summary>
		public int Index					{ get { return m_nIndex; } set { m_nIndex = value; } }
		public Region RegionTop				{ get { return m_RegionTop; } set { m_RegionTop = value; } }
		public Region RegionActiveTop		{ get { return m_RegionActiveTop; } set { m_RegionActiveTop = value; } }
		public Region RegionBottom			{ get { return m_RegionBottom; } set { m_RegionBottom = value; } }
		public Rectangle LabelRectangle		{ get { return m_LabelRectangle; } set { m_LabelRectangle = value; } }
		public Region RegionClick			{ get { return m_RegionClick; } set { m_RegionClick = value; } }
		/// <summary>
		/// Like every other property here, a direct field read and write: setting it changes
		/// nothing visible by itself.
		/// </summary>
		public bool MouseOver				{ get { return m_bMouseOver; } set { m_bMouseOver = value; } }
		#endregion
	}
}
