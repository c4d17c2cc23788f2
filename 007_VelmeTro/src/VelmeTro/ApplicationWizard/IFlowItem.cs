namespace VelmeTro.ApplicationWizard
{
	using System;
 using System.Drawing;

	/// <summary>
	/// This interface is implemented by all classes which hold step information
 /// for the framework's ApplicationWalkThrough mechanism.
	/// </summary>
 public interface IFlowItem
 {
  /// <summary>
  /// Provides the 'Text' property.
  /// </summary>
  string Text{get;set;}
  /// <summary>
  /// Provides the 'Attention' property..
  /// </summary>
 bool Attention{get;set;}
  /// <summary>
  /// Provides the 'Active' property..
  /// </summary>
  bool Active{get;set;}
  /// <summary>
  /// Provides the 'Disabled' property..
  /// </summary>
  bool Disabled{get;set;}
  /// <summary>
  /// Provides the 'Index' property..
  /// </summary>
  int Index{get;set;}
  /// <summary>
  /// Provides the 'RegionTop' property..
  /// </summary>
  Region RegionTop{get;set;}
  /// <summary>
  /// Provides the 'RegionActiveTop' property..
  /// </summary>
  Region RegionActiveTop{get;set;}
  /// <summary>
  /// Provides the 'RegionBottom' property..
  /// </summary>
  Region RegionBottom{get;set;}
  /// <summary>
  /// Provides the 'LabelRectangle' property..
  /// </summary>
  Rectangle LabelRectangle{get;set;}
  /// <summary>
  /// Provides the 'RegionClick' property..
  /// </summary>
  Region RegionClick{get;set;}
  /// <summary>
  /// Provides the 'MouseOver' property..
  /// </summary>
  bool MouseOver{get;set;}
 }
}
