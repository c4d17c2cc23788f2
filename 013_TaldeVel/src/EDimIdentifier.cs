namespace TaldeVel
{
		/// <summary>
		/// Dimension identifiers; zero marks an unused dimension.
		/// </summary>
		public enum EDimIdentifier
		{
			eDim_void		 = 0,
			eDim_x			 = 1,
			eDim_y			 = 2,
			eDim_z			 = 3,
			eDim_t			 = 4,
			eDim_lambda		 = 5,
			eDim_rotation		 = 6,
			eDim_xt_slices		 = 7,
			eDim_t_slices		 = 8,
			eDim_lambda_excitation	 = 9
		} ;
}
