using System.Drawing.Drawing2D;
using System.Windows.Forms;

using VelmeTro;
using VelmeTro.GUI;
using VelmeTro.General;
using VelmeTro.Drawing;

using Quantification;


using SoftwarePatterns;
using GUISubject;
using ResLibrary;

using CommonDataStructures;

using TaldeVel;
