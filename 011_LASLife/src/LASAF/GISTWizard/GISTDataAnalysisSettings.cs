using System.Windows.Forms;
using VelmeTro.GUI;

namespace LASAF.GISTWizard
{
    public partial class GISTDataAnalysisSettings : System.Windows.Forms.UserControl
    {
		/// <summary>
		/// Last constructed panel; each new instance replaces it, and it stays null until one is
		/// created.
		/// </summary>
		private static GISTDataAnalysisSettings _Instance;

        /// <summary>
        /// Initializes a new instance of the <see cref="GISTDataAnalysisSettings"/> class.
        /// </summary>
        public GISTDataAnalysisSettings()
        {
            InitializeComponent();
			_Instance = this;
        }

		public static GISTDataAnalysisSettings Instance
		{
			get
			{
				return _Instance;
			}
		}
    }
}
