// Stands in for the native data container's file and XML format: an element with all elements
// below it, their attachments, values, image descriptions, time stamps and memory (base64).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace RALVONODataContainer
{
  internal static unsafe class DCSerializer
  {
    private const string FileTag    = "DCFile";
    private const string ElementTag = "DCElement";
    private const int    ChunkSize  = 3 * 65536;

    /// <summary>
    /// Writes the node, with all nodes below it when Recursive is set and with the memory when
    /// WithMemory is set; Progress, when set, hears of each node.
    /// </summary>
    public static void Write(DCNode Node, Stream Stream, DCProgressCallback Progress, bool Recursive, bool WithMemory)
    {
      List<DCNode> Nodes = new List<DCNode>();
      if (Recursive)
        Node.Collect(Nodes);
      else
        Nodes.Add(Node);
      XmlWriterSettings Settings = new XmlWriterSettings();
      Settings.Encoding = new UTF8Encoding(false);
      // No XML declaration: the callers put their own processing instructions before the root.
      Settings.OmitXmlDeclaration = true;
      using (XmlWriter Writer = XmlWriter.Create(Stream, Settings))
      {
        Writer.WriteStartElement(FileTag);
        Writer.WriteAttributeString("Version", "1");
        Writer.WriteAttributeString("Elements", Nodes.Count.ToString(CultureInfo.InvariantCulture));
        int Counter = 0;
        WriteNode(Writer, Node, Nodes.Count, ref Counter, Progress, Recursive, WithMemory);
        Writer.WriteEndElement();
      }
    }

    /// <summary>
    /// Reads what Write wrote into new nodes with new IDs; the top node has no parent.
    /// </summary>
    public static int Read(Stream Stream, DCProgressCallback Progress, out DCNode Node)
    {
      Node = null;
      XmlReaderSettings Settings = new XmlReaderSettings();
      Settings.IgnoreWhitespace = true;
      Settings.IgnoreComments   = true;
      Settings.DtdProcessing    = DtdProcessing.Prohibit;
      Settings.XmlResolver      = null;
      try
      {
        using (XmlReader Reader = XmlReader.Create(Stream, Settings))
        {
          Reader.MoveToContent();
          if (Reader.LocalName != FileTag)
            return DCError.DC_ERR_FORMAT;
          int Count = int.Parse(Reader.GetAttribute("Elements") ?? "1", CultureInfo.InvariantCulture);
          Reader.ReadStartElement(FileTag);
          if (Reader.NodeType != XmlNodeType.Element || Reader.LocalName != ElementTag)
            return DCError.DC_ERR_FORMAT;
          int Counter = 0;
          Node = ReadNode(Reader, null, Count, ref Counter, Progress);
          return DCError.DC_OK;
        }
      }
      catch (Exception e)
      {
        if (!(e is XmlException || e is FormatException || e is OverflowException || e is ArgumentException))
          throw;
        // ReadNode has dropped the elements it made before the error.
        Node = null;
        return DCError.DC_ERR_FORMAT;
      }
    }

    #region Writing
    private static void WriteNode(XmlWriter Writer, DCNode Node, int Count, ref int Counter, DCProgressCallback Progress,
      bool Recursive, bool WithMemory)
    {
      ++Counter;
      if (Progress != null)
        fixed (char* pName = Node.Name)
          Progress(pName, Counter, Count, 100.0 * Counter / Count);
      Writer.WriteStartElement(ElementTag);
      Writer.WriteAttributeString("Type", Node.TypeTag);
      Writer.WriteAttributeString("Name", Node.Name);
      Writer.WriteAttributeString("Comment", Node.Comment);
      Writer.WriteAttributeString("Owner", Node.Owner);
      Writer.WriteAttributeString("TimeStamp", Node.TimeStamp.ToString(CultureInfo.InvariantCulture));
      Writer.WriteAttributeString("ChildTypeTest", Node.ChildTypeTest.ToString(CultureInfo.InvariantCulture));
      Writer.WriteAttributeString("ChildTypes", string.Join(",", Node.ChildTypes.ToArray()));
      if (Node.PasswordHash.Length > 0)
        Writer.WriteAttributeString("PasswordHash", Node.PasswordHash);
      foreach (DCAttachmentEntry Entry in Node.Attachments)
      {
        Writer.WriteStartElement("Attachment");
        Writer.WriteAttributeString("Name", Entry.Name);
        Writer.WriteAttributeString("Application", Entry.Application);
        Writer.WriteRaw(Entry.Xml);
        Writer.WriteEndElement();
      }
      foreach (KeyValuePair<string, string> Pair in Node.Properties)
      {
        Writer.WriteStartElement("Value");
        Writer.WriteAttributeString("Key", Pair.Key);
        Writer.WriteAttributeString("Data", Pair.Value);
        Writer.WriteEndElement();
      }
      if (Node.Description != null)
        WriteDescription(Writer, Node.Description);
      if (Node.TimeStamps.Count > 0)
      {
        StringBuilder Text = new StringBuilder();
        foreach (Int64 Stamp in Node.TimeStamps)
          Text.Append(Stamp.ToString(CultureInfo.InvariantCulture)).Append(' ');
        Writer.WriteElementString("TimeStamps", Text.ToString().Trim());
      }
      if (Node.Memory != null && WithMemory)
      {
        Writer.WriteStartElement("Memory");
        Writer.WriteAttributeString("Size", Node.Memory.Size.ToString(CultureInfo.InvariantCulture));
        byte[] Chunk = new byte[ChunkSize];
        byte* pMemory = (byte*)Node.Memory.Pointer.ToPointer();
        for (UInt64 Done = 0; Done < Node.Memory.Size; )
        {
          int Length = (int)Math.Min((UInt64)ChunkSize, Node.Memory.Size - Done);
          System.Runtime.InteropServices.Marshal.Copy(new IntPtr(pMemory + Done), Chunk, 0, Length);
          Writer.WriteBase64(Chunk, 0, Length);
          Done += (UInt64)Length;
        }
        Writer.WriteEndElement();
      }
      if (Recursive)
        foreach (DCNode Child in Node.Children)
          WriteNode(Writer, Child, Count, ref Counter, Progress, true, WithMemory);
      Writer.WriteEndElement();
    }

    private static void WriteDescription(XmlWriter Writer, CDCImageDescription* pDesc)
    {
      Writer.WriteStartElement("ImageDescription");
      for (int i = 0; i < pDesc->m_NumberOfDimensions; ++i)
      {
        CDCDimensionDescription* pDim = &pDesc->m_pDimensions[i];
        Writer.WriteStartElement("DimensionDescription");
        Attribute(Writer, "DimID", pDim->m_DimID);
        Attribute(Writer, "NumberOfElements", pDim->m_NumberOfElements);
        Attribute(Writer, "Origin", pDim->m_Origin);
        Attribute(Writer, "Length", pDim->m_Length);
        Writer.WriteAttributeString("Unit", DCStringFunctions.Get(&pDim->m_Unit));
        Attribute(Writer, "BytesInc", pDim->m_MemoryIncrement.m_BytesInc);
        Attribute(Writer, "BitInc", pDim->m_MemoryIncrement.m_BitInc);
        Writer.WriteEndElement();
      }
      Writer.WriteStartElement("Channels");
      for (int i = 0; i < pDesc->m_NumberOfChannels; ++i)
      {
        CDCChannelDescription* pChan = &pDesc->m_pChannels[i];
        Writer.WriteStartElement("ChannelDescription");
        Attribute(Writer, "DataType", pChan->m_DataType);
        Attribute(Writer, "ChannelTag", pChan->m_ChannelTag);
        Attribute(Writer, "Resolution", pChan->m_Resolution);
        Writer.WriteAttributeString("NameOfMeasuredQuantity", DCStringFunctions.Get(&pChan->m_NameOfMeasuredQuantity));
        Attribute(Writer, "Min", pChan->m_Min);
        Attribute(Writer, "Max", pChan->m_Max);
        Writer.WriteAttributeString("Unit", DCStringFunctions.Get(&pChan->m_Unit));
        Writer.WriteAttributeString("LUTName", DCStringFunctions.Get(&pChan->m_LUTName));
        Writer.WriteAttributeString("LUTInverted", pChan->m_bLUTInverted ? "1" : "0");
        Attribute(Writer, "BytesInc", pChan->m_MemoryOffset.m_BytesInc);
        Attribute(Writer, "BitInc", pChan->m_MemoryOffset.m_BitInc);
        Writer.WriteEndElement();
      }
      Writer.WriteEndElement();
      Writer.WriteEndElement();
    }

    private static void Attribute(XmlWriter Writer, string Name, IFormattable Value)
    {
      Writer.WriteAttributeString(Name, Value.ToString((Value is double) ? "R" : null, CultureInfo.InvariantCulture));
    }
    #endregion

    #region Reading
    private static DCNode ReadNode(XmlReader Reader, DCNode Parent, int Count, ref int Counter, DCProgressCallback Progress)
    {
      DCNode Node = DCClient.NewNode(Reader.GetAttribute("Type") ?? "", Reader.GetAttribute("Name") ?? "",
        Reader.GetAttribute("Comment") ?? "", Int("ChildTypeTest", Reader), Reader.GetAttribute("ChildTypes") ?? "");
      Node.Owner        = Reader.GetAttribute("Owner") ?? "";
      Node.TimeStamp    = Int64.Parse(Reader.GetAttribute("TimeStamp") ?? "0", CultureInfo.InvariantCulture);
      Node.PasswordHash = Reader.GetAttribute("PasswordHash") ?? "";
      if (Parent != null)
      {
        Parent.Children.Add(Node);
        Node.Parent = Parent;
      }
      ++Counter;
      if (Progress != null)
        fixed (char* pName = Node.Name)
          Progress(pName, Counter, Count, 100.0 * Counter / Math.Max(Count, Counter));
      if (Reader.IsEmptyElement)
      {
        Reader.Read();
        return Node;
      }
      Reader.Read();
      try
      {
        while (Reader.NodeType != XmlNodeType.EndElement)
        {
          if (Reader.NodeType != XmlNodeType.Element)
          {
            Reader.Read();
            continue;
          }
          switch (Reader.LocalName)
          {
            case "Attachment":
              DCAttachmentEntry Entry = new DCAttachmentEntry();
              Entry.Name        = Reader.GetAttribute("Name") ?? "";
              Entry.Application = Reader.GetAttribute("Application") ?? "";
              Entry.Xml         = Reader.ReadInnerXml();
              Node.Attachments.Add(Entry);
              break;
            case "Value":
              Node.Properties[Reader.GetAttribute("Key") ?? ""] = Reader.GetAttribute("Data") ?? "";
              Reader.Skip();
              break;
            case "ImageDescription":
              Node.Description = ReadDescription((XElement)XNode.ReadFrom(Reader));
              break;
            case "TimeStamps":
              foreach (string Stamp in Reader.ReadElementContentAsString().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                Node.TimeStamps.Add(Int64.Parse(Stamp, CultureInfo.InvariantCulture));
              break;
            case "Memory":
              ReadMemory(Reader, Node);
              break;
            case ElementTag:
              ReadNode(Reader, Node, Count, ref Counter, Progress);
              break;
            default:
              Reader.Skip();
              break;
          }
        }
        Reader.Read();
      }
      catch (Exception)
      {
        if (Parent == null)
          DCClient.DeleteNode(Node);
        throw;
      }
      return Node;
    }

    private static void ReadMemory(XmlReader Reader, DCNode Node)
    {
      UInt64 Size = UInt64.Parse(Reader.GetAttribute("Size"), CultureInfo.InvariantCulture);
      Node.AllocateMemory(Size);
      byte* pMemory = (byte*)Node.Memory.Pointer.ToPointer();
      if (Reader.IsEmptyElement)
      {
        Reader.Read();
        return;
      }
      byte[] Chunk = new byte[ChunkSize];
      UInt64 Done = 0;
      int Length;
      while ((Length = Reader.ReadElementContentAsBase64(Chunk, 0, ChunkSize)) > 0)
      {
        if ((UInt64)Length > Size - Done)
          throw new FormatException("More memory data than its size");
        System.Runtime.InteropServices.Marshal.Copy(Chunk, 0, new IntPtr(pMemory + Done), Length);
        Done += (UInt64)Length;
      }
    }

    private static CDCImageDescription* ReadDescription(XElement Element)
    {
      // Files written before the descriptions had their names hold Dimension and Channel elements.
      List<XElement> Dims = new List<XElement>(Element.Elements("Dimension"));
      Dims.AddRange(Element.Elements("DimensionDescription"));
      List<XElement> Chans = new List<XElement>(Element.Elements("Channel"));
      Chans.AddRange(Element.Elements("Channels").Elements("ChannelDescription"));
      CDCImageDescription* pDesc = CDCImageDescription.Create(Dims.Count, Chans.Count);
      for (int i = 0; i < Dims.Count; ++i)
      {
        CDCDimensionDescription* pDim = &pDesc->m_pDimensions[i];
        pDim->m_DimID                        = (int)Long(Dims[i], "DimID");
        pDim->m_NumberOfElements             = Long(Dims[i], "NumberOfElements");
        pDim->m_Origin                       = Double(Dims[i], "Origin");
        pDim->m_Length                       = Double(Dims[i], "Length");
        pDim->m_MemoryIncrement.m_BytesInc   = Long(Dims[i], "BytesInc");
        pDim->m_MemoryIncrement.m_BitInc     = Long(Dims[i], "BitInc");
        DCStringFunctions.Set(&pDim->m_Unit, (string)Dims[i].Attribute("Unit"));
      }
      for (int i = 0; i < Chans.Count; ++i)
      {
        CDCChannelDescription* pChan = &pDesc->m_pChannels[i];
        pChan->m_DataType                  = (int)Long(Chans[i], "DataType");
        pChan->m_ChannelTag                = (int)Long(Chans[i], "ChannelTag");
        pChan->m_Resolution                = (int)Long(Chans[i], "Resolution");
        pChan->m_Min                       = Double(Chans[i], "Min");
        pChan->m_Max                       = Double(Chans[i], "Max");
        pChan->m_bLUTInverted              = ((string)Chans[i].Attribute("LUTInverted")) == "1";
        pChan->m_MemoryOffset.m_BytesInc   = Long(Chans[i], "BytesInc");
        pChan->m_MemoryOffset.m_BitInc     = Long(Chans[i], "BitInc");
        DCStringFunctions.Set(&pChan->m_NameOfMeasuredQuantity, (string)Chans[i].Attribute("NameOfMeasuredQuantity"));
        DCStringFunctions.Set(&pChan->m_Unit, (string)Chans[i].Attribute("Unit"));
        DCStringFunctions.Set(&pChan->m_LUTName, (string)Chans[i].Attribute("LUTName"));
      }
      return pDesc;
    }

    private static int Int(string Name, XmlReader Reader)
    {
      return int.Parse(Reader.GetAttribute(Name) ?? "0", CultureInfo.InvariantCulture);
    }

    private static Int64 Long(XElement Element, string Name)
    {
      return Int64.Parse((string)Element.Attribute(Name) ?? "0", CultureInfo.InvariantCulture);
    }

    private static double Double(XElement Element, string Name)
    {
      return double.Parse((string)Element.Attribute(Name) ?? "0", CultureInfo.InvariantCulture);
    }
    #endregion
  }
}
