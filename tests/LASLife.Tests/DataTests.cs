using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using GUISubject;
using SoftwarePatterns;
using TaldeVel;
using Xunit;

namespace LASLife.Tests
{
  /// <summary>
  /// Experiments and data (D1-D4) through the program's commands, the selection subject and the
  /// experiment tree of the running Lite program.
  /// </summary>
  [Collection("Application")]
  public class DataTests
  {
    private LASLifeApp m_App;

    public DataTests(LASLifeApp App)
    {
      m_App = App;
    }

    /// <summary>
    /// Writes an experiment with an x-y-z-t image of two channels and an x-y image of three
    /// channels into FileName, as the data container saves it, and removes it from the container.
    /// </summary>
    private unsafe void MakeExperimentFile(string FileName)
    {
      m_App.Run(delegate()
      {
        DMExperiment experiment = DMExperiment.CreateNewExperiment(Path.GetFileNameWithoutExtension(FileName));
        MakeImage("Series001", experiment.ElementID, 2, new ulong[] { 64, 48, 3, 2 });
        MakeImage("RGB001", experiment.ElementID, 3, new ulong[] { 64, 48 });
        Assert.True(DataContainerClient.Instance().SaveElement(experiment.ElementID, FileName, null));
        experiment.Delete();
      });
    }

    private static unsafe void MakeImage(string Name, int ParentID, int Channels, ulong[] Sizes)
    {
      DMImageDescription description = new DMImageDescription();
      ulong increment = 1;
      for (int i = 0; i < Sizes.Length; i++)
      {
        DMDimensionDescription dimension = new DMDimensionDescription();
        dimension.DimID = (EDimIdentifier)(i + 1);
        dimension.NumberOfElements = Sizes[i];
        dimension.Length = Sizes[i] * 1e-6;
        dimension.Unit = "m";
        dimension.MemoryIncrement = new DMMemoryIncrement(increment, 0);
        description.AddDimDescription(dimension, true);
        increment *= Sizes[i] * (i == 1 ? (ulong)Channels : 1);
      }
      for (int c = 0; c < Channels; c++)
      {
        DMChannelDescription channel = new DMChannelDescription();
        channel.ChannelTag = (EChannelTag)(c + 1);
        channel.Resolution = 8;
        channel.Max = 255;
        channel.Unit = "";
        channel.NameOfMeasuredQuantity = "";
        channel.LUTName = "Gray";
        channel.MemoryOffset = new DMMemoryIncrement((ulong)c * Sizes[0] * Sizes[1], 0);
        description.AddChannelDescription(channel, false);
      }
      DMImage image = DMImage.CreateNewImage(Name, "", description, description.RequiredMemorySize, ParentID);
      using (MemoryAccess memory = image.GetMemory(true))
      {
        byte* pixels = (byte*)memory.GetMemoryPtr();
        for (ulong i = 0; i < description.RequiredMemorySize; i++)
          pixels[i] = (byte)(i * 7);
      }
    }

    /// <summary>
    /// The program's command of that name (GUISubject.Commands, internal to LASLife) with its
    /// fields set from name and value pairs.
    /// </summary>
    private static Command MakeCommand(string Name, params object[] FieldsAndValues)
    {
      Type type = typeof(MainFrame).Assembly.GetType("GUISubject.Commands." + Name, true);
      Command command = (Command)Activator.CreateInstance(type, true);
      for (int i = 0; i < FieldsAndValues.Length; i += 2)
        type.GetField((string)FieldsAndValues[i], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).SetValue(command, FieldsAndValues[i + 1]);
      return command;
    }

    /// <summary> Loads FileName with the open command; gives the ID of the experiment it made. </summary>
    private int Open(string FileName)
    {
      return m_App.Run(delegate()
      {
        MakeCommand("Command_LoadDMExperiment", "preLoadFileName", FileName).Do();
        return 0;
      }) + ChildID(1, Path.GetFileNameWithoutExtension(FileName));
    }

    /// <summary> Name, dimensions and pixel bytes of each image of the experiment. </summary>
    private unsafe List<string> ImageContents(int ExperimentID)
    {
      return m_App.Run(delegate()
      {
        List<string> contents = new List<string>();
        foreach (DMObject child in DataManager.Instance.Factory.GetElement(ExperimentID).GetChildren())
        {
          DMImage image = child as DMImage;
          if (image == null)
            continue;
          DMImageDescription description = image.GetImageDescription();
          string content = image.Name + " " + description.NumberOfChannels;
          for (int i = 0; i < description.NumberOfDimensions; i++)
            content += " " + description.GetDimDescription(i).NumberOfElements;
          using (MemoryAccess memory = image.GetMemory(false))
            content += " " + Convert.ToBase64String(new UnmanagedReader((byte*)memory.GetMemoryPtr(), description.RequiredMemorySize).Bytes);
          contents.Add(content);
        }
        return contents;
      });
    }

    private unsafe class UnmanagedReader
    {
      public byte[] Bytes;
      public UnmanagedReader(byte* Pointer, ulong Size)
      {
        Bytes = new byte[Size];
        for (ulong i = 0; i < Size; i++)
          Bytes[i] = Pointer[i];
      }
    }

    private int ChildID(int ParentID, string Name)
    {
      return m_App.Run(delegate()
      {
        foreach (DMObjectChildInfo info in DataManager.Instance.Factory.GetElement(ParentID).GetChildrenInfo())
          if (info.Name == Name)
            return info.ElementID;
        return 0;
      });
    }

    [Fact]
    public void SavedExperimentOpensAgainEqualAndClosingAChangedOneAsks()
    {
      string file = Path.Combine(Path.GetTempPath(), "DataTestsSave.lif");
      MakeExperimentFile(file);
      int experiment = Open(file);
      m_App.Run(delegate() { Assert.True(MakeCommand("Command_RenameDMObject", "ID", ChildID(experiment, "RGB001"), "Name", "Colour").Do()); });
      List<string> saved = ImageContents(experiment);
      m_App.Run(delegate() { Assert.True(MakeCommand("Command_SaveDMExperiment", "ID", experiment, "bSaveAs", false).Do()); });
      int reopened = 0;
      m_App.Run(delegate() { Assert.True(DataContainerClient.Instance().LoadElement(0, file, null, ref reopened)); });
      Assert.Equal(saved, ImageContents(reopened));
      m_App.Run(delegate() { DataManager.Instance.Factory.GetElement(reopened).Delete(); });

      int questions = m_App.Messages.Count;
      m_App.Answer = delegate(string Text) { return DialogResult.No; };
      try
      {
        m_App.Run(delegate() { MakeCommand("Command_RenameDMObject", "ID", ChildID(experiment, "Colour"), "Name", "Changed").Do(); });
        m_App.Run(delegate() { Assert.True(MakeCommand("Command_CloseDMExperiment", "ID", experiment).Do()); });
      }
      finally
      {
        m_App.Answer = delegate(string Text) { return DialogResult.OK; };
      }
      Assert.EndsWith("\"DataTestsSave\"?", m_App.Messages[questions]);
    }
  }
}
