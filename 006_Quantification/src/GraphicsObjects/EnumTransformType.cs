namespace Quantification.GraphicsObjects
{
	/// <remarks>Enumerator holding the possible transformation types</remarks>
	public enum EnumTransformType{Translation,Rotate,ScaleLeftX,ScaleRightX,ScaleTopY,ScaleBottomY,ScaleTopLeftXY,
		/// <summary>
		/// Translation and rotation move the whole shape, each Scale value drags a named edge or
		/// corner, and None means no transform is active.
		/// </summary>
		ScaleTopRightXY,ScaleBottomLeftXY,ScaleBottomRightXY,TranslateDataPoints,FixToPoint,None};
}
