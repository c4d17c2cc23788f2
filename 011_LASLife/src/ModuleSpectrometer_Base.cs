using System.Drawing.Drawing2D;
using System.Windows.Forms;

using VelmeTro;
using VelmeTro.GUI;
using VelmeTro.Miscellaneous;
using VelmeTro.General;
using VelmeTro.Drawing;

using Quantification;
using Quantification.Forms;
using FormDisabler = IXTALIN.Forms.FormDisabler;
using EScanState = TCSLIB.EScanState;

using UpdaterLink;

using SoftwarePatterns;
using GUISubject;
using ResLibrary;

using CommonDataStructures;

using TaldeVel;
using ModuleResults = GUISubject.ModuleResults;
