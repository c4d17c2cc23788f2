/*
 * Keeps one shared catalogue of colour look-up tables, each built from lists of RGB colour stops,
 * together with a per-image cache of per-channel LUT settings. The private constructor fills a
 * name-keyed Hashtable and an ordered ArrayList through AddLUT, calling one palette builder for
 * each entry. Every builder returns an ArrayList of RGBColor[] segments, which is passed to the
 * LUT constructor. GetLUT resolves a name against the Hashtable; for names shaped like "Gradient
 * (r,g,b)" it builds and registers a gradient on demand, and for anything else it falls back to
 * the built-in "Green" table. GetLUTSettings creates one LUTSetting per image channel the first
 * time an image ID is seen and returns the cached array on later calls.
 */
using System;
using System.Collections;

using SoftwarePatterns;

using TaldeVel;

namespace CommonDataStructures.LUTs
{
    /// <summary>
    /// Singleton: the only instance comes from the static initializer of m_Instance, so every
    /// caller shares the same LUT catalogue and the same settings cache. Names registered through
    /// AddCustomLUT or GetLUT stay for the lifetime of that instance, because no method here
    /// removes an entry from either collection.
    /// </summary>
    public class LUTRepository
    {
        /// <summary>
        /// Gives access to the single instance. The static field initializer runs before this
        /// getter can first be read, so the constructor has already filled the catalogue and the
        /// value is not null.
        /// </summary>
        public static LUTRepository Instance
        {
            // Read-only, with no setter. Because the constructor is private, code outside the
            // class cannot create a second repository with its own catalogue.
            get { return m_Instance; }
        }

        /// <summary>
        /// Returns one LUTSetting per channel of the image with the given ID, building the array on
        /// the first request and caching it under that ID. The same array object is returned on
        /// every later call, so changes a caller makes to its elements are seen by every other
        /// caller asking for that ID. An ID that does not resolve to a DMImage yields an empty
        /// array and caches nothing, so a later call tries the lookup again.
        /// </summary>
        public LUTSetting[] GetLUTSettings(int imageID)
        {
            // The default is an empty array rather than null, so every failure path still returns
            // something callers can loop over without a null check.
            LUTSetting[] returnValue = new LUTSetting[0];
            // Hashtable.Contains boxes the int key. A hit skips the image lookup entirely, so
            // settings built earlier, and any edits made to them, are kept and are not rebuilt
            // from the channel descriptions.
            if (m_LUTSettingsMap.Contains(imageID))
            {
                // The 'as' cast yields null if the stored value is not a LUTSetting[]. The check
                // below turns that into an empty array, while the stored entry itself is left
                // unchanged in the map.
                returnValue = m_LUTSettingsMap[imageID] as LUTSetting[];
                if (returnValue == null)
                    returnValue = new LUTSetting[0];
            }
            else
            {
                // Cache miss: the element is fetched through DataContainerClient. Because of the
                // 'as' cast, an element that is missing or of another type both arrive as null,
                // and the empty default then stays in place.
                DMImage daImage = DataContainerClient.Instance().GetFactory().GetElement(imageID) as DMImage;
                if (daImage != null)
                {
                    // The channel count fixes the length of the result. For an image with 3
                    // channels the array has indices 0, 1 and 2. A count of 0 gives an empty
                    // array, and that empty array is still cached.
                    int numberOfChannels = daImage.GetImageDescription().NumberOfChannels;
                    returnValue = new LUTSetting[numberOfChannels];
                    // The loop runs once per channel in index order. GetImageDescription is called
                    // again on every pass rather than being held in a local.
                    for(int i=0; i < numberOfChannels; i++ )
                    {
                        // Each setting is seeded from the channel description with the same index,
                        // so entry i always corresponds to channel i of the image.
                        returnValue[i] = new LUTSetting(daImage.GetImageDescription().GetChannelDescription(i));                               
                    }            
                    
                    // The array is stored only after every channel has its setting. If a
                    // constructor inside the loop throws, this line is never reached and no
                    // half-filled array enters the cache.
                    m_LUTSettingsMap[imageID] = returnValue;
                }
            }
            // The result is the cached array, a freshly built per-channel array that is now also
            // cached, or an empty array.
            return returnValue;
        }

        /// <summary>
        /// Lists every registered LUT in the order it was added: first the built-ins in the order
        /// InitializeAvailableLUTs registers them, then any custom ones.
        /// </summary>
        public LUT[] AvailableLUTs
        {
            // ToArray(typeof(LUT)) copies into a new LUT[] on each read, so callers can resize or
            // reorder their copy without touching the repository. The LUT objects themselves are
            // shared, not copied.
            get { return (LUT[])m_AvailableLUTs.ToArray(typeof(LUT)); }
        }
		
        /// <summary>
        /// Resolves a LUT by name in three steps. An exact key match wins. Otherwise, a name
        /// beginning with "Gradient (" is parsed as three byte values, and a black-to-colour
        /// gradient is registered under that exact name. Any other name, or a gradient name that
        /// fails to parse, yields the built-in "Green" table. Null and empty names return null
        /// instead of the fallback.
        /// </summary>
        public LUT GetLUT(string name)
        {
            // Both tests use the string == operator, which compares values and does not throw on
            // null, so the order of the two tests makes no difference.
            if (name == string.Empty || name == null)
            {
                return null;
            }

            // This is the fallback for any name that is neither registered nor a parsable
            // gradient. It depends on "Green" having been added during construction; without it,
            // the final lookup would return null.
            string bestname = "Green";

            // check first for exact name match
            if (m_LUTMap.ContainsKey(name))
            {
                // Exact matches include gradients built by an earlier call, so a repeated
                // "Gradient (...)" request returns the stored LUT instead of parsing and building
                // a new one.
                bestname = name;
            }
            // if lut not found, maybe it is computable
            else if (name.StartsWith("Gradient ("))     //example: Gradient (82,100,1)   
            {
                // if lut not found, maybe it is a computable custom gradient color
                try
                {        
                    // The untouched request string is saved as the LUT name before 'name' is
                    // rewritten below, so the registered key is exactly the string later callers
                    // will pass.
                    bestname = name;
                    // Removing the prefix and then every ')' turns "Gradient (82,100,1)" into
                    // "82,100,1". A ')' anywhere else in the string is removed as well.
                    name = name.Replace("Gradient (", "");
                    name = name.Replace(")", "");
                    // Splitting into at most 3 parts gives "82", "100" and "1" for the example.
                    // With extra commas the remainder lands in the third part, so "1,2,3,4" gives
                    // "3,4", which then fails to parse. With fewer than three parts, reading
                    // split[2] throws IndexOutOfRangeException, which the catch below handles.
                    string[] split = name.Split(",".ToCharArray(), 3);
                    // Byte.Parse throws on non-numeric text and on values outside 0 to 255, so
                    // "300" or "x" ends in the catch block. On success the gradient runs from
                    // black to the parsed colour, and AddCustomLUT stores it under the full
                    // original name, which the final lookup then finds.
                    this.AddCustomLUT(new LUT(bestname, false, CreateGradient(new RGBColor(Byte.Parse(split[0]), Byte.Parse(split[1]), Byte.Parse(split[2]))), RGBColor.Empty, RGBColor.Empty, false));
                }
                catch (Exception e)
                {
                    // A parse or construction failure is only traced. The caller still receives a
                    // LUT, not an exception.
                    DebugSystem.Trace(e.ToString());
                    // This resets the name set before parsing. The failed gradient was never
                    // registered, so looking it up would return null.
                    bestname = "Green";
                }
            }

            // The Hashtable indexer returns null for a missing key. Here bestname is "Green", an
            // exact match or a just-registered gradient, so a LUT is found as long as "Green" is
            // in the catalogue.
            return (LUT)m_LUTMap[bestname];
        }

        /// <summary>
        /// Checks registered names only. Unlike GetLUT, it does not count a "Gradient (...)" name
        /// as present until GetLUT or AddCustomLUT has built and stored it.
        /// </summary>
        public bool ContainsLUT(string name)
        {
            // Hashtable.ContainsKey throws ArgumentNullException for a null key, so callers must
            // not pass null here.
            return m_LUTMap.ContainsKey(name);
        }

        /// <summary>
        /// Registers a caller-built LUT unless its name is already taken. The first LUT stored
        /// under a name stays, and a later one with the same name is ignored without error.
        /// Built-ins therefore cannot be replaced through this method.
        /// </summary>
        public void AddCustomLUT(LUT customLUT)
        {
            // This guard keeps AddLUT's Hashtable.Add from throwing ArgumentException on a
            // duplicate key. A null customLUT would throw NullReferenceException when Name is
            // read.
            if (m_LUTMap.ContainsKey(customLUT.Name))
            {
                return;
            }
            // Adds the LUT to both the name map and the ordered list, so it also appears at the
            // end of AvailableLUTs.
            this.AddLUT(customLUT);

        }

        
        // members ***************************************
        private Hashtable	m_LUTMap;
        /// <summary>
        /// Maps an image ID (boxed int) to the LUTSetting[] built for it by GetLUTSettings; no
        /// entry is ever removed here. The m_LUTMap field above holds each LUT under its Name and
        /// must contain the same LUT objects as m_AvailableLUTs.
        /// </summary>
        private Hashtable   m_LUTSettingsMap;
        /// <summary>
        /// Holds the same LUT objects as m_LUTMap, but in registration order, because Hashtable
        /// enumeration order is not defined. AvailableLUTs reads from this list.
        /// </summary>
        private ArrayList   m_AvailableLUTs;
        /// <summary>
        /// Checked once, at the end of InitializeAvailableLUTs. When true, every registered palette
        /// is written out through TraceLUTs.
        /// </summary>
        private bool        m_TraceOutput;

        /// <summary>
        /// Created by the static field initializer, so the whole catalogue is built exactly once,
        /// before Instance first returns.
        /// </summary>
        private static readonly LUTRepository m_Instance = new LUTRepository();


        // Constructor ***********************************
        private LUTRepository()
        {
            // All three collections must exist before InitializeAvailableLUTs runs, because every
            // AddLUT call writes to both the map and the list.
            m_LUTMap = new Hashtable();
            m_LUTSettingsMap = new Hashtable();
            m_AvailableLUTs = new ArrayList();
            // Fills the catalogue, including the "Green" entry that GetLUT falls back to.
            this.InitializeAvailableLUTs();
        }

        // Add LUTs to internal storage ******************
        private void InitializeAvailableLUTs()
        {
            // standard colors
            this.AddLUT(new LUT("Green", false, this.CreateGradient(new RGBColor(0, 255, 0)), RGBColor.Empty, RGBColor.Empty, false));
            // Single-colour entries use the one-argument CreateGradient, which gives two stops
            // from black to the given colour; "Red" becomes (0,0,0) then (255,0,0). Names must be
            // unique in this method, because AddLUT uses Hashtable.Add and a repeated name would
            // throw during construction. The order of these calls is the order of AvailableLUTs.
            this.AddLUT(new LUT("Red", false, this.CreateGradient(new RGBColor(255, 0, 0)), RGBColor.Empty, RGBColor.Empty, false));
            this.AddLUT(new LUT("Blue", false, this.CreateGradient(new RGBColor(0, 0, 255)), RGBColor.Empty, RGBColor.Empty, false));
            this.AddLUT(new LUT("Gray", false, this.CreateGradient(new RGBColor(255, 255, 255)), RGBColor.Empty, RGBColor.Empty, false));
            this.AddLUT(new LUT("Cyan", false, this.CreateGradient(new RGBColor(0, 255, 255)), RGBColor.Empty, RGBColor.Empty, false));
            this.AddLUT(new LUT("Magenta", false, this.CreateGradient(new RGBColor(255, 0, 255)), RGBColor.Empty, RGBColor.Empty, false));
            this.AddLUT(new LUT("Yellow", false, this.CreateGradient(new RGBColor(255, 255, 0)), RGBColor.Empty, RGBColor.Empty, false));

            // Three stops running from blue through black to red, built by CreateRedBlueGradient.
            this.AddLUT(new LUT("R&B", false, this.CreateRedBlueGradient(), RGBColor.Empty, RGBColor.Empty, false));

            // glows
            this.AddLUT(new LUT("GlowDark", false, this.CreateGlowDark(), RGBColor.Empty, RGBColor.Empty, false));
            // All four Glow variants call CreateGlow separately, so each gets its own list of the
            // same 256 colours. They differ only in the two RGBColor arguments that follow the
            // palette.
            this.AddLUT(new LUT("Glow", false, this.CreateGlow(), RGBColor.Empty, RGBColor.Empty, false));
            // Blue goes into the first of the two colour arguments; the second stays empty.
            this.AddLUT(new LUT("Glow (O)", false, this.CreateGlow(), new RGBColor(0, 0, 255), RGBColor.Empty, false));
            // Green goes into the second colour argument; the first stays empty.
            this.AddLUT(new LUT("Glow (U)", false, this.CreateGlow(), RGBColor.Empty, new RGBColor(0, 255, 0), false));
            // Both colour arguments are set: blue in the first, green in the second.
            this.AddLUT(new LUT("Glow (O&U)", false, this.CreateGlow(), new RGBColor(0, 0, 255), new RGBColor(0, 255, 0), false));

            //pseudocolors
            this.AddLUT(new LUT("P.Color 1", false, this.CreatePseudo(), RGBColor.Empty, RGBColor.Empty, false));
            // Uses the 360-entry hue sweep, with yellow in the first colour argument.
            this.AddLUT(new LUT("P.Color 2", false, this.CreateHueSweep(), new RGBColor(255, 255, 0), RGBColor.Empty, false));
            // Uses the eight-stop palette from CreateAllColors, with white in the first colour
            // argument.
            this.AddLUT(new LUT("P.Color 3", false, this.CreateAllColors(), new RGBColor(255, 255, 255), RGBColor.Empty, false));
            // Uses the thirteen fixed stops from CreateThermo, with both colour arguments empty.
            this.AddLUT(new LUT("P.Color 4", false, this.CreateThermo(), RGBColor.Empty, RGBColor.Empty, false));
            // CreatePop returns three separate stop arrays (red, green and blue) instead of one,
            // and CreateColoredGrey below returns sixteen. These are the only multi-segment
            // built-ins.
            this.AddLUT(new LUT("P.Color 5", false, this.CreatePop(), RGBColor.Empty, RGBColor.Empty, false));
            // Uses the sixteen two-stop segments of CreateColoredGrey, one per hue step.
            this.AddLUT(new LUT("P.Color 6", false, this.CreateColoredGrey(), RGBColor.Empty, RGBColor.Empty, false));
            // Uses the fixed 256-entry table from CreatePhysiology, which begins and ends with
            // black.
            this.AddLUT(new LUT("P.Color 7", false, this.CreatePhysiology(), RGBColor.Empty, RGBColor.Empty, false));

            //geological terrain
            this.AddLUT(new LUT("Geo (L&S)", false, this.CreateGeoLandAndSea(), RGBColor.Empty, RGBColor.Empty, false));
            // The land-only stops, which match the last seven stops of "Geo (L&S)".
            this.AddLUT(new LUT("Geo (L)", false, this.CreateGeoLand(), RGBColor.Empty, RGBColor.Empty, false));
            // The sea-only stops, which match the first five stops of "Geo (L&S)".
            this.AddLUT(new LUT("Geo (S)", false, this.CreateGeoSea(), RGBColor.Empty, RGBColor.Empty, false));

            // extra
            this.AddLUT(new LUT("Black", false, this.CreateGradient(new RGBColor(0, 0, 0)), RGBColor.Empty, RGBColor.Empty, false));

            // Tracing runs only after every entry, including "Black", has been registered, so the
            // dump covers the complete built-in set.
            if (m_TraceOutput)
            {
                this.TraceLUTs();
            }
        }

        /// <summary>
        /// Used both by construction and by AddCustomLUT, and it adds without checking for a
        /// duplicate name. Callers outside the constructor should go through AddCustomLUT, which
        /// checks first.
        /// </summary>
        private void AddLUT(LUT lut)
        {
            // The map is written before the list. If Hashtable.Add throws on a duplicate, the list
            // is not touched and the two collections stay consistent.
            m_LUTMap.Add(lut.Name, lut);
            m_AvailableLUTs.Add(lut);
        }


        // Debugging *************************************

        private void TraceLUT(LUT lut)
        {
            // Writes the name, a header row, and then one "R, G, B" line for each colour that
            // GetRGBArray returns for the argument 8.
            DebugSystem.Trace("LUT name: {0}", lut.Name);
            DebugSystem.Trace("R, G, B");
            RGBColor[] rgb_array = lut.GetRGBArray(8);
            foreach (RGBColor cur_rgb in rgb_array)
                DebugSystem.Trace("{0}, {1}, {2}", cur_rgb.R, cur_rgb.G, cur_rgb.B);
        }

        private void TraceLUTs()
        {
            // Walks the Hashtable's values, so the output follows hash-table order rather than the
            // registration order of m_AvailableLUTs.
            foreach( LUT cur_lut in m_LUTMap.Values)
            {
                this.TraceLUT(cur_lut);
            }
        }

        // Create standard LUT palettes *********************

        private ArrayList CreateGlowDark()
        {
            // The R (red) value is a function of Red/100.
            // The B (blue) value is a function of Red.
            //          0%  10% 20%  30% 40%  50%  60%  70%  80%  90% 100%
            // R   (  0,  25,  49,  73, 97, 121, 146, 170, 194, 218,  243 )
            // B   (  0,   0,   1,   2,  3,   4,   6,   7,   8,   9,   10 )

            ArrayList rgb_array = new ArrayList();

            // 256 hand-entered colours, from black at index 0 to (255,255,252) at index 255. Red
            // climbs fastest, green trails it, and blue stays low until the upper part of the
            // range. Editing a row changes only that step, while adding or removing rows changes
            // the entry count.
            rgb_array.Add(new RGBColor(0, 0, 0));			//0%
            rgb_array.Add(new RGBColor(1, 0, 0));
            rgb_array.Add(new RGBColor(2, 0, 0));
            rgb_array.Add(new RGBColor(3, 0, 0));
            rgb_array.Add(new RGBColor(5, 0, 1));
            rgb_array.Add(new RGBColor(6, 0, 1));
            rgb_array.Add(new RGBColor(7, 0, 1));
            rgb_array.Add(new RGBColor(8, 0, 2));
            rgb_array.Add(new RGBColor(10, 0, 2));
            rgb_array.Add(new RGBColor(11, 0, 2));
            rgb_array.Add(new RGBColor(12, 0, 2));
            rgb_array.Add(new RGBColor(14, 0, 3));
            rgb_array.Add(new RGBColor(15, 0, 3));
            rgb_array.Add(new RGBColor(16, 0, 3));
            rgb_array.Add(new RGBColor(18, 0, 3));
            rgb_array.Add(new RGBColor(19, 0, 4));
            rgb_array.Add(new RGBColor(20, 0, 4));
            rgb_array.Add(new RGBColor(22, 0, 4));
            rgb_array.Add(new RGBColor(23, 0, 4));
            rgb_array.Add(new RGBColor(25, 1, 5)); 			//10%
            rgb_array.Add(new RGBColor(26, 1, 5));
            rgb_array.Add(new RGBColor(27, 1, 5));
            rgb_array.Add(new RGBColor(29, 1, 5));
            rgb_array.Add(new RGBColor(30, 1, 5));
            rgb_array.Add(new RGBColor(32, 1, 6));
            rgb_array.Add(new RGBColor(33, 1, 6));
            rgb_array.Add(new RGBColor(34, 2, 6));
            rgb_array.Add(new RGBColor(36, 2, 6));
            rgb_array.Add(new RGBColor(37, 2, 6));
            rgb_array.Add(new RGBColor(39, 2, 7));
            rgb_array.Add(new RGBColor(40, 2, 7));
            rgb_array.Add(new RGBColor(42, 2, 7));
            rgb_array.Add(new RGBColor(43, 3, 7));
            rgb_array.Add(new RGBColor(45, 3, 7));
            rgb_array.Add(new RGBColor(46, 3, 7));
            rgb_array.Add(new RGBColor(48, 3, 7));
            rgb_array.Add(new RGBColor(49, 3, 8));
            rgb_array.Add(new RGBColor(51, 4, 8));			//20%
            rgb_array.Add(new RGBColor(52, 4, 8));
            rgb_array.Add(new RGBColor(54, 4, 8));
            rgb_array.Add(new RGBColor(55, 4, 8));
            rgb_array.Add(new RGBColor(57, 5, 8));
            rgb_array.Add(new RGBColor(58, 5, 8));
            rgb_array.Add(new RGBColor(60, 5, 8));
            rgb_array.Add(new RGBColor(62, 5, 9));
            rgb_array.Add(new RGBColor(63, 6, 9));
            rgb_array.Add(new RGBColor(65, 6, 9));
            rgb_array.Add(new RGBColor(66, 6, 9));
            rgb_array.Add(new RGBColor(68, 7, 9));
            rgb_array.Add(new RGBColor(70, 7, 9));
            rgb_array.Add(new RGBColor(71, 7, 9));
            rgb_array.Add(new RGBColor(73, 7, 9));
            rgb_array.Add(new RGBColor(74, 8, 9));
            rgb_array.Add(new RGBColor(76, 8, 9));
            rgb_array.Add(new RGBColor(78, 8, 9));
            rgb_array.Add(new RGBColor(79, 9, 9));			//30%
            rgb_array.Add(new RGBColor(81, 9, 9));
            rgb_array.Add(new RGBColor(83, 9, 9));
            rgb_array.Add(new RGBColor(84, 10, 9));
            rgb_array.Add(new RGBColor(86, 10, 9));
            rgb_array.Add(new RGBColor(88, 10, 9));
            rgb_array.Add(new RGBColor(89, 11, 9));
            rgb_array.Add(new RGBColor(91, 11, 9));
            rgb_array.Add(new RGBColor(93, 12, 9));
            rgb_array.Add(new RGBColor(95, 12, 10));
            rgb_array.Add(new RGBColor(96, 12, 10));
            rgb_array.Add(new RGBColor(98, 13, 10));
            rgb_array.Add(new RGBColor(100, 13, 10));
            rgb_array.Add(new RGBColor(101, 14, 10));			//35%
            rgb_array.Add(new RGBColor(103, 14, 10));
            rgb_array.Add(new RGBColor(105, 15, 10));
            rgb_array.Add(new RGBColor(106, 15, 10));
            rgb_array.Add(new RGBColor(108, 16, 10));
            rgb_array.Add(new RGBColor(110, 17, 10));
            rgb_array.Add(new RGBColor(111, 17, 10));
            rgb_array.Add(new RGBColor(113, 18, 10));
            rgb_array.Add(new RGBColor(115, 19, 10));
            rgb_array.Add(new RGBColor(116, 20, 10));
            rgb_array.Add(new RGBColor(118, 20, 10));
            rgb_array.Add(new RGBColor(120, 21, 10));
            rgb_array.Add(new RGBColor(121, 22, 10));
            rgb_array.Add(new RGBColor(123, 23, 10));			//40%
            rgb_array.Add(new RGBColor(125, 24, 10));
            rgb_array.Add(new RGBColor(126, 25, 10));
            rgb_array.Add(new RGBColor(128, 26, 10));
            rgb_array.Add(new RGBColor(130, 27, 10));
            rgb_array.Add(new RGBColor(131, 28, 10));
            rgb_array.Add(new RGBColor(133, 29, 10));
            rgb_array.Add(new RGBColor(134, 30, 11));
            rgb_array.Add(new RGBColor(136, 31, 11));
            rgb_array.Add(new RGBColor(138, 32, 11));
            rgb_array.Add(new RGBColor(139, 33, 11));
            rgb_array.Add(new RGBColor(141, 34, 11));
            rgb_array.Add(new RGBColor(142, 36, 11));
            rgb_array.Add(new RGBColor(144, 37, 11));
            rgb_array.Add(new RGBColor(145, 38, 11));
            rgb_array.Add(new RGBColor(147, 40, 11));	//45%
            rgb_array.Add(new RGBColor(149, 41, 11));			
            rgb_array.Add(new RGBColor(150, 42, 12));
            rgb_array.Add(new RGBColor(152, 44, 12));
            rgb_array.Add(new RGBColor(153, 45, 12));
            rgb_array.Add(new RGBColor(155, 47, 12));
            rgb_array.Add(new RGBColor(156, 48, 12));
            rgb_array.Add(new RGBColor(158, 50, 12));
            rgb_array.Add(new RGBColor(159, 51, 12));
            rgb_array.Add(new RGBColor(161, 53, 13));
            rgb_array.Add(new RGBColor(162, 54, 13));
            rgb_array.Add(new RGBColor(164, 56, 13));
            rgb_array.Add(new RGBColor(165, 58, 13));
            rgb_array.Add(new RGBColor(167, 59, 13));
            rgb_array.Add(new RGBColor(168, 61, 13));			//50%
            rgb_array.Add(new RGBColor(170, 63, 14));
            rgb_array.Add(new RGBColor(171, 65, 14));
            rgb_array.Add(new RGBColor(173, 66, 14));
            rgb_array.Add(new RGBColor(174, 68, 14));
            rgb_array.Add(new RGBColor(176, 70, 14));
            rgb_array.Add(new RGBColor(177, 72, 14));
            rgb_array.Add(new RGBColor(179, 74, 15));
            rgb_array.Add(new RGBColor(180, 76, 15));
            rgb_array.Add(new RGBColor(182, 78, 15));
            rgb_array.Add(new RGBColor(183, 80, 15));
            rgb_array.Add(new RGBColor(185, 82, 15));
            rgb_array.Add(new RGBColor(186, 84, 16));
            rgb_array.Add(new RGBColor(187, 86, 16));
            rgb_array.Add(new RGBColor(189, 88, 16));
            rgb_array.Add(new RGBColor(190, 90, 16));	//55%
            rgb_array.Add(new RGBColor(192, 93, 17));
            rgb_array.Add(new RGBColor(193, 95, 17));
            rgb_array.Add(new RGBColor(195, 97, 17));
            rgb_array.Add(new RGBColor(196, 99, 17));
            rgb_array.Add(new RGBColor(197, 102, 18));
            rgb_array.Add(new RGBColor(199, 104, 18));
            rgb_array.Add(new RGBColor(200, 106, 18));
            rgb_array.Add(new RGBColor(201, 108, 19));
            rgb_array.Add(new RGBColor(203, 110, 19));
            rgb_array.Add(new RGBColor(204, 113, 19));
            rgb_array.Add(new RGBColor(205, 115, 20));
            rgb_array.Add(new RGBColor(206, 117, 20));
            rgb_array.Add(new RGBColor(208, 119, 21));
            rgb_array.Add(new RGBColor(209, 121, 21));	//60%
            rgb_array.Add(new RGBColor(210, 123, 22));
            rgb_array.Add(new RGBColor(211, 125, 23));
            rgb_array.Add(new RGBColor(212, 127, 23));
            rgb_array.Add(new RGBColor(214, 129, 24));
            rgb_array.Add(new RGBColor(215, 131, 25));
            rgb_array.Add(new RGBColor(216, 133, 26));
            rgb_array.Add(new RGBColor(217, 135, 26));
            rgb_array.Add(new RGBColor(218, 137, 27));
            rgb_array.Add(new RGBColor(219, 139, 28));
            rgb_array.Add(new RGBColor(220, 141, 29));
            rgb_array.Add(new RGBColor(221, 143, 30));
            rgb_array.Add(new RGBColor(222, 145, 31));
            rgb_array.Add(new RGBColor(223, 147, 32));
            rgb_array.Add(new RGBColor(224, 149, 33));	//65%
            rgb_array.Add(new RGBColor(225, 151, 34));
            rgb_array.Add(new RGBColor(226, 153, 35));
            rgb_array.Add(new RGBColor(227, 155, 36));
            rgb_array.Add(new RGBColor(228, 157, 37));
            rgb_array.Add(new RGBColor(229, 158, 38));
            rgb_array.Add(new RGBColor(229, 160, 40));
            rgb_array.Add(new RGBColor(230, 162, 41));
            rgb_array.Add(new RGBColor(231, 164, 42));
            rgb_array.Add(new RGBColor(232, 166, 43));
            rgb_array.Add(new RGBColor(233, 167, 45));
            rgb_array.Add(new RGBColor(233, 169, 46));
            rgb_array.Add(new RGBColor(234, 171, 47));
            rgb_array.Add(new RGBColor(235, 173, 49));
            rgb_array.Add(new RGBColor(236, 174, 50));	//70%
            rgb_array.Add(new RGBColor(236, 176, 52));
            rgb_array.Add(new RGBColor(237, 178, 53));
            rgb_array.Add(new RGBColor(238, 179, 55));
            rgb_array.Add(new RGBColor(238, 181, 56));
            rgb_array.Add(new RGBColor(239, 183, 58));
            rgb_array.Add(new RGBColor(239, 184, 60));
            rgb_array.Add(new RGBColor(240, 186, 61));
            rgb_array.Add(new RGBColor(241, 188, 63));
            rgb_array.Add(new RGBColor(241, 189, 65));
            rgb_array.Add(new RGBColor(242, 191, 67));
            rgb_array.Add(new RGBColor(242, 192, 68));
            rgb_array.Add(new RGBColor(243, 194, 70));
            rgb_array.Add(new RGBColor(243, 195, 72));
            rgb_array.Add(new RGBColor(244, 197, 74));	//75%
            rgb_array.Add(new RGBColor(244, 198, 76));
            rgb_array.Add(new RGBColor(245, 200, 78));
            rgb_array.Add(new RGBColor(245, 201, 80));
            rgb_array.Add(new RGBColor(245, 203, 82));
            rgb_array.Add(new RGBColor(246, 204, 84));
            rgb_array.Add(new RGBColor(246, 206, 86));
            rgb_array.Add(new RGBColor(246, 207, 88));
            rgb_array.Add(new RGBColor(247, 208, 90));
            rgb_array.Add(new RGBColor(247, 210, 93));
            rgb_array.Add(new RGBColor(247, 211, 95));
            rgb_array.Add(new RGBColor(248, 213, 97));
            rgb_array.Add(new RGBColor(248, 214, 99));
            rgb_array.Add(new RGBColor(248, 215, 102));
            rgb_array.Add(new RGBColor(248, 216, 104));	//80%
            rgb_array.Add(new RGBColor(248, 218, 106));
            rgb_array.Add(new RGBColor(249, 219, 108));
            rgb_array.Add(new RGBColor(249, 220, 111));
            rgb_array.Add(new RGBColor(249, 221, 113));
            rgb_array.Add(new RGBColor(249, 223, 115));
            rgb_array.Add(new RGBColor(250, 224, 118));
            rgb_array.Add(new RGBColor(250, 225, 120));
            rgb_array.Add(new RGBColor(250, 226, 122));
            rgb_array.Add(new RGBColor(250, 227, 125));
            rgb_array.Add(new RGBColor(250, 228, 127));
            rgb_array.Add(new RGBColor(251, 229, 129));
            rgb_array.Add(new RGBColor(251, 230, 132));
            rgb_array.Add(new RGBColor(251, 231, 134));
            rgb_array.Add(new RGBColor(251, 232, 136));	//85%
            rgb_array.Add(new RGBColor(251, 233, 139));
            rgb_array.Add(new RGBColor(252, 234, 141));
            rgb_array.Add(new RGBColor(252, 235, 144));
            rgb_array.Add(new RGBColor(252, 236, 146));
            rgb_array.Add(new RGBColor(252, 237, 148));
            rgb_array.Add(new RGBColor(252, 238, 151));
            rgb_array.Add(new RGBColor(252, 239, 153));
            rgb_array.Add(new RGBColor(253, 240, 156));
            rgb_array.Add(new RGBColor(253, 240, 158));
            rgb_array.Add(new RGBColor(253, 241, 160));
            rgb_array.Add(new RGBColor(253, 242, 163));
            rgb_array.Add(new RGBColor(253, 243, 165));
            rgb_array.Add(new RGBColor(253, 243, 168));
            rgb_array.Add(new RGBColor(253, 244, 170));	//90%
            rgb_array.Add(new RGBColor(254, 245, 173));
            rgb_array.Add(new RGBColor(254, 245, 175));
            rgb_array.Add(new RGBColor(254, 246, 178));
            rgb_array.Add(new RGBColor(254, 247, 180));
            rgb_array.Add(new RGBColor(254, 247, 183));
            rgb_array.Add(new RGBColor(254, 248, 185));
            rgb_array.Add(new RGBColor(254, 248, 188));
            rgb_array.Add(new RGBColor(254, 249, 190));
            rgb_array.Add(new RGBColor(254, 249, 193));
            rgb_array.Add(new RGBColor(254, 250, 195));
            rgb_array.Add(new RGBColor(255, 250, 198));
            rgb_array.Add(new RGBColor(255, 251, 200));
            rgb_array.Add(new RGBColor(255, 251, 203));
            rgb_array.Add(new RGBColor(255, 252, 205));	//95%
            rgb_array.Add(new RGBColor(255, 252, 208));
            rgb_array.Add(new RGBColor(255, 252, 210));
            rgb_array.Add(new RGBColor(255, 253, 213));
            rgb_array.Add(new RGBColor(255, 253, 215));
            rgb_array.Add(new RGBColor(255, 253, 218));
            rgb_array.Add(new RGBColor(255, 254, 220));
            rgb_array.Add(new RGBColor(255, 254, 223));
            rgb_array.Add(new RGBColor(255, 254, 226));
            rgb_array.Add(new RGBColor(255, 254, 228));
            rgb_array.Add(new RGBColor(255, 255, 231));
            rgb_array.Add(new RGBColor(255, 255, 233));
            rgb_array.Add(new RGBColor(255, 255, 236));
            rgb_array.Add(new RGBColor(255, 255, 239));
            rgb_array.Add(new RGBColor(255, 255, 241));	//100%
            rgb_array.Add(new RGBColor(255, 255, 244));
            rgb_array.Add(new RGBColor(255, 255, 247));
            rgb_array.Add(new RGBColor(255, 255, 249));
            rgb_array.Add(new RGBColor(255, 255, 252));

            // Wraps the single stop array in an outer ArrayList. This is the shape every builder
            // returns: one element per RGBColor[] segment.
            ArrayList returnValue = new ArrayList();
            // ToArray(typeof(RGBColor)) copies the list into a typed RGBColor[] rather than an
            // object[].
            returnValue.Add(rgb_array.ToArray(typeof(RGBColor)));
            return returnValue;

        }
        
        /// <summary>
        /// Another fixed 256-entry table, from black at index 0 to (252,252,252) at index 255.
        /// Values move in steps of 4 and neighbouring rows often repeat, so several consecutive
        /// indices share one colour.
        /// </summary>
        private ArrayList CreateGlow()
        {
            ArrayList rgb_array = new ArrayList();

            // Red leads and reaches 252 near the top, green follows it, and blue stays at or below
            // 36 until roughly index 154 before climbing to 252 at the end.
            rgb_array.Add(new RGBColor(0, 0, 0));
            rgb_array.Add(new RGBColor(0, 0, 0));
            rgb_array.Add(new RGBColor(4, 0, 0));
            rgb_array.Add(new RGBColor(4, 0, 0));
            rgb_array.Add(new RGBColor(8, 0, 0));
            rgb_array.Add(new RGBColor(8, 0, 0));
            rgb_array.Add(new RGBColor(12, 0, 0));
            rgb_array.Add(new RGBColor(12, 0, 4));
            rgb_array.Add(new RGBColor(16, 0, 4));
            rgb_array.Add(new RGBColor(16, 0, 4));
            rgb_array.Add(new RGBColor(20, 0, 4));
            rgb_array.Add(new RGBColor(20, 0, 4));
            rgb_array.Add(new RGBColor(24, 0, 4));
            rgb_array.Add(new RGBColor(24, 0, 4));
            rgb_array.Add(new RGBColor(28, 0, 4));
            rgb_array.Add(new RGBColor(28, 0, 8));
            rgb_array.Add(new RGBColor(32, 0, 8));
            rgb_array.Add(new RGBColor(32, 0, 8));
            rgb_array.Add(new RGBColor(36, 0, 8));
            rgb_array.Add(new RGBColor(36, 0, 8));
            rgb_array.Add(new RGBColor(40, 0, 8));
            rgb_array.Add(new RGBColor(40, 0, 8));
            rgb_array.Add(new RGBColor(44, 0, 8));
            rgb_array.Add(new RGBColor(44, 0, 8));
            rgb_array.Add(new RGBColor(48, 0, 12));
            rgb_array.Add(new RGBColor(48, 0, 12));
            rgb_array.Add(new RGBColor(52, 0, 12));
            rgb_array.Add(new RGBColor(52, 0, 12));
            rgb_array.Add(new RGBColor(56, 0, 12));
            rgb_array.Add(new RGBColor(56, 0, 12));
            rgb_array.Add(new RGBColor(60, 0, 12));
            rgb_array.Add(new RGBColor(60, 4, 12));
            rgb_array.Add(new RGBColor(64, 4, 12));
            rgb_array.Add(new RGBColor(64, 4, 12));
            rgb_array.Add(new RGBColor(68, 4, 12));
            rgb_array.Add(new RGBColor(68, 4, 12));
            rgb_array.Add(new RGBColor(72, 4, 16));
            rgb_array.Add(new RGBColor(72, 4, 16));
            rgb_array.Add(new RGBColor(76, 4, 16));
            rgb_array.Add(new RGBColor(80, 4, 16));
            rgb_array.Add(new RGBColor(80, 4, 16));
            rgb_array.Add(new RGBColor(84, 4, 16));
            rgb_array.Add(new RGBColor(84, 4, 16));
            rgb_array.Add(new RGBColor(88, 4, 16));
            rgb_array.Add(new RGBColor(88, 8, 16));
            rgb_array.Add(new RGBColor(92, 8, 16));
            rgb_array.Add(new RGBColor(92, 8, 16));
            rgb_array.Add(new RGBColor(96, 8, 16));
            rgb_array.Add(new RGBColor(96, 8, 16));
            rgb_array.Add(new RGBColor(100, 8, 16));
            rgb_array.Add(new RGBColor(100, 8, 16));
            rgb_array.Add(new RGBColor(104, 8, 16));
            rgb_array.Add(new RGBColor(104, 8, 16));
            rgb_array.Add(new RGBColor(108, 12, 16));
            rgb_array.Add(new RGBColor(108, 12, 16));
            rgb_array.Add(new RGBColor(112, 12, 16));
            rgb_array.Add(new RGBColor(112, 12, 16));
            rgb_array.Add(new RGBColor(116, 12, 16));
            rgb_array.Add(new RGBColor(116, 12, 16));
            rgb_array.Add(new RGBColor(120, 12, 16));
            rgb_array.Add(new RGBColor(124, 12, 16));
            rgb_array.Add(new RGBColor(124, 12, 16));
            rgb_array.Add(new RGBColor(128, 16, 16));
            rgb_array.Add(new RGBColor(128, 16, 16));
            rgb_array.Add(new RGBColor(132, 16, 20));
            rgb_array.Add(new RGBColor(132, 16, 20));
            rgb_array.Add(new RGBColor(136, 16, 20));
            rgb_array.Add(new RGBColor(136, 16, 20));
            rgb_array.Add(new RGBColor(140, 16, 20));
            rgb_array.Add(new RGBColor(140, 20, 20));
            rgb_array.Add(new RGBColor(144, 20, 20));
            rgb_array.Add(new RGBColor(144, 20, 20));
            rgb_array.Add(new RGBColor(148, 20, 20));
            rgb_array.Add(new RGBColor(148, 20, 20));
            rgb_array.Add(new RGBColor(152, 24, 20));
            rgb_array.Add(new RGBColor(152, 24, 20));
            rgb_array.Add(new RGBColor(156, 24, 20));
            rgb_array.Add(new RGBColor(156, 24, 20));
            rgb_array.Add(new RGBColor(156, 24, 20));
            rgb_array.Add(new RGBColor(160, 28, 20));
            rgb_array.Add(new RGBColor(160, 28, 20));
            rgb_array.Add(new RGBColor(164, 28, 20));
            rgb_array.Add(new RGBColor(164, 28, 20));
            rgb_array.Add(new RGBColor(168, 32, 20));
            rgb_array.Add(new RGBColor(168, 32, 20));
            rgb_array.Add(new RGBColor(168, 32, 20));
            rgb_array.Add(new RGBColor(172, 32, 20));
            rgb_array.Add(new RGBColor(172, 36, 20));
            rgb_array.Add(new RGBColor(176, 36, 20));
            rgb_array.Add(new RGBColor(176, 36, 20));
            rgb_array.Add(new RGBColor(176, 36, 20));
            rgb_array.Add(new RGBColor(180, 40, 20));
            rgb_array.Add(new RGBColor(180, 40, 20));
            rgb_array.Add(new RGBColor(180, 40, 20));
            rgb_array.Add(new RGBColor(184, 44, 20));
            rgb_array.Add(new RGBColor(184, 44, 20));
            rgb_array.Add(new RGBColor(188, 44, 20));
            rgb_array.Add(new RGBColor(188, 48, 20));
            rgb_array.Add(new RGBColor(188, 48, 20));
            rgb_array.Add(new RGBColor(192, 48, 20));
            rgb_array.Add(new RGBColor(192, 52, 20));
            rgb_array.Add(new RGBColor(192, 52, 20));
            rgb_array.Add(new RGBColor(192, 52, 20));
            rgb_array.Add(new RGBColor(196, 56, 20));
            rgb_array.Add(new RGBColor(196, 56, 20));
            rgb_array.Add(new RGBColor(196, 60, 20));
            rgb_array.Add(new RGBColor(200, 60, 20));
            rgb_array.Add(new RGBColor(200, 60, 20));
            rgb_array.Add(new RGBColor(200, 64, 20));
            rgb_array.Add(new RGBColor(200, 64, 20));
            rgb_array.Add(new RGBColor(204, 68, 20));
            rgb_array.Add(new RGBColor(204, 68, 20));
            rgb_array.Add(new RGBColor(204, 68, 20));
            rgb_array.Add(new RGBColor(208, 72, 20));
            rgb_array.Add(new RGBColor(208, 72, 20));
            rgb_array.Add(new RGBColor(208, 76, 20));
            rgb_array.Add(new RGBColor(208, 76, 20));
            rgb_array.Add(new RGBColor(208, 80, 20));
            rgb_array.Add(new RGBColor(212, 80, 20));
            rgb_array.Add(new RGBColor(212, 84, 20));
            rgb_array.Add(new RGBColor(212, 84, 20));
            rgb_array.Add(new RGBColor(212, 88, 20));
            rgb_array.Add(new RGBColor(212, 88, 20));
            rgb_array.Add(new RGBColor(216, 92, 20));
            rgb_array.Add(new RGBColor(216, 92, 20));
            rgb_array.Add(new RGBColor(216, 96, 20));
            rgb_array.Add(new RGBColor(216, 96, 20));
            rgb_array.Add(new RGBColor(216, 100, 20));
            rgb_array.Add(new RGBColor(220, 100, 20));
            rgb_array.Add(new RGBColor(220, 104, 20));
            rgb_array.Add(new RGBColor(220, 104, 20));
            rgb_array.Add(new RGBColor(220, 108, 20));
            rgb_array.Add(new RGBColor(220, 108, 20));
            rgb_array.Add(new RGBColor(220, 112, 20));
            rgb_array.Add(new RGBColor(220, 112, 20));
            rgb_array.Add(new RGBColor(224, 116, 20));
            rgb_array.Add(new RGBColor(224, 116, 24));
            rgb_array.Add(new RGBColor(224, 120, 24));
            rgb_array.Add(new RGBColor(224, 120, 24));
            rgb_array.Add(new RGBColor(224, 124, 24));
            rgb_array.Add(new RGBColor(224, 124, 24));
            rgb_array.Add(new RGBColor(224, 128, 24));
            rgb_array.Add(new RGBColor(228, 128, 24));
            rgb_array.Add(new RGBColor(228, 132, 24));
            rgb_array.Add(new RGBColor(228, 132, 28));
            rgb_array.Add(new RGBColor(228, 136, 28));
            rgb_array.Add(new RGBColor(228, 136, 28));
            rgb_array.Add(new RGBColor(228, 140, 28));
            rgb_array.Add(new RGBColor(228, 140, 28));
            rgb_array.Add(new RGBColor(228, 144, 32));
            rgb_array.Add(new RGBColor(232, 144, 32));
            rgb_array.Add(new RGBColor(232, 144, 32));
            rgb_array.Add(new RGBColor(232, 148, 32));
            rgb_array.Add(new RGBColor(232, 148, 32));
            rgb_array.Add(new RGBColor(232, 152, 36));			//232
            rgb_array.Add(new RGBColor(232, 152, 36));
            rgb_array.Add(new RGBColor(232, 156, 36));
            rgb_array.Add(new RGBColor(232, 156, 36));
            rgb_array.Add(new RGBColor(236, 160, 40));
            rgb_array.Add(new RGBColor(236, 160, 40));
            rgb_array.Add(new RGBColor(236, 160, 40));
            rgb_array.Add(new RGBColor(236, 164, 40));
            rgb_array.Add(new RGBColor(236, 164, 44));
            rgb_array.Add(new RGBColor(236, 168, 44));
            rgb_array.Add(new RGBColor(236, 168, 44));
            rgb_array.Add(new RGBColor(236, 172, 48));
            rgb_array.Add(new RGBColor(236, 172, 48));
            rgb_array.Add(new RGBColor(236, 172, 48));
            rgb_array.Add(new RGBColor(240, 176, 52));
            rgb_array.Add(new RGBColor(240, 176, 52));
            rgb_array.Add(new RGBColor(240, 180, 52));
            rgb_array.Add(new RGBColor(240, 180, 56));
            rgb_array.Add(new RGBColor(240, 180, 56));
            rgb_array.Add(new RGBColor(240, 184, 60));
            rgb_array.Add(new RGBColor(240, 184, 60));
            rgb_array.Add(new RGBColor(240, 188, 60));
            rgb_array.Add(new RGBColor(240, 188, 64));
            rgb_array.Add(new RGBColor(240, 188, 64));
            rgb_array.Add(new RGBColor(240, 192, 68));
            rgb_array.Add(new RGBColor(244, 192, 68));
            rgb_array.Add(new RGBColor(244, 192, 72));
            rgb_array.Add(new RGBColor(244, 192, 72));
            rgb_array.Add(new RGBColor(244, 192, 76));
            rgb_array.Add(new RGBColor(244, 200, 76));
            rgb_array.Add(new RGBColor(244, 200, 80));
            rgb_array.Add(new RGBColor(244, 200, 80));
            rgb_array.Add(new RGBColor(244, 204, 84));
            rgb_array.Add(new RGBColor(244, 204, 84));
            rgb_array.Add(new RGBColor(244, 204, 88));			//244
            rgb_array.Add(new RGBColor(244, 208, 88));
            rgb_array.Add(new RGBColor(244, 208, 92));
            rgb_array.Add(new RGBColor(244, 208, 92));
            rgb_array.Add(new RGBColor(248, 212, 96));
            rgb_array.Add(new RGBColor(248, 212, 96));
            rgb_array.Add(new RGBColor(248, 212, 100));
            rgb_array.Add(new RGBColor(248, 216, 104));
            rgb_array.Add(new RGBColor(248, 216, 104));
            rgb_array.Add(new RGBColor(248, 216, 108));
            rgb_array.Add(new RGBColor(248, 220, 108));
            rgb_array.Add(new RGBColor(248, 220, 112));
            rgb_array.Add(new RGBColor(248, 220, 112));
            rgb_array.Add(new RGBColor(248, 224, 116));
            rgb_array.Add(new RGBColor(248, 224, 120));
            rgb_array.Add(new RGBColor(248, 224, 120));
            rgb_array.Add(new RGBColor(248, 224, 124));
            rgb_array.Add(new RGBColor(248, 228, 124));
            rgb_array.Add(new RGBColor(248, 228, 128));
            rgb_array.Add(new RGBColor(248, 228, 128));
            rgb_array.Add(new RGBColor(248, 228, 132));
            rgb_array.Add(new RGBColor(248, 232, 136));
            rgb_array.Add(new RGBColor(248, 232, 136));
            rgb_array.Add(new RGBColor(252, 232, 140));
            rgb_array.Add(new RGBColor(252, 232, 144));
            rgb_array.Add(new RGBColor(252, 236, 144));
            rgb_array.Add(new RGBColor(252, 236, 148));
            rgb_array.Add(new RGBColor(252, 236, 148));
            rgb_array.Add(new RGBColor(252, 236, 152));
            rgb_array.Add(new RGBColor(252, 240, 156));
            rgb_array.Add(new RGBColor(252, 240, 156));
            rgb_array.Add(new RGBColor(252, 240, 160));
            rgb_array.Add(new RGBColor(252, 240, 160));
            rgb_array.Add(new RGBColor(252, 240, 164));
            rgb_array.Add(new RGBColor(252, 240, 168));
            rgb_array.Add(new RGBColor(252, 244, 168));
            rgb_array.Add(new RGBColor(252, 244, 172));
            rgb_array.Add(new RGBColor(252, 244, 172));
            rgb_array.Add(new RGBColor(252, 244, 176));
            rgb_array.Add(new RGBColor(252, 244, 180));
            rgb_array.Add(new RGBColor(252, 244, 180));
            rgb_array.Add(new RGBColor(252, 248, 184));
            rgb_array.Add(new RGBColor(252, 248, 188));
            rgb_array.Add(new RGBColor(252, 248, 188));
            rgb_array.Add(new RGBColor(252, 248, 192));
            rgb_array.Add(new RGBColor(252, 248, 192));
            rgb_array.Add(new RGBColor(252, 248, 196));
            rgb_array.Add(new RGBColor(252, 248, 200));
            rgb_array.Add(new RGBColor(252, 248, 200));
            rgb_array.Add(new RGBColor(252, 252, 204));
            rgb_array.Add(new RGBColor(252, 252, 208));
            rgb_array.Add(new RGBColor(252, 252, 208));
            rgb_array.Add(new RGBColor(252, 252, 212));
            rgb_array.Add(new RGBColor(252, 252, 212));
            rgb_array.Add(new RGBColor(252, 252, 216));
            rgb_array.Add(new RGBColor(252, 252, 220));
            rgb_array.Add(new RGBColor(252, 252, 220));
            rgb_array.Add(new RGBColor(252, 252, 224));
            rgb_array.Add(new RGBColor(252, 252, 228));
            rgb_array.Add(new RGBColor(252, 252, 228));
            rgb_array.Add(new RGBColor(252, 252, 232));
            rgb_array.Add(new RGBColor(252, 252, 236));
            rgb_array.Add(new RGBColor(252, 252, 236));
            rgb_array.Add(new RGBColor(252, 252, 240));
            rgb_array.Add(new RGBColor(252, 252, 244));
            rgb_array.Add(new RGBColor(252, 252, 244));
            rgb_array.Add(new RGBColor(252, 252, 248));
            rgb_array.Add(new RGBColor(252, 252, 252)); 		//252

            // Same wrapping as the other table builders: one outer list holding a single
            // RGBColor[] segment.
            ArrayList returnValue = new ArrayList();
            returnValue.Add(rgb_array.ToArray(typeof(RGBColor)));
            return returnValue;

        }

        /// <summary>
        /// Fixed 256-entry table, where each row's comment gives its index. Index 0 is black and
        /// index 1 jumps straight to (120,0,120). The table then moves through blues, cyans and
        /// greens into reds, pinks and pale purples.
        /// </summary>
        private ArrayList CreatePhysiology()
        {
            ArrayList rgb_array = new ArrayList();									
            // Index 0 is black; the next row breaks away from any smooth ramp rather than
            // continuing from it.
            rgb_array.Add(new RGBColor(0, 0, 0));			// 0 = black
            rgb_array.Add(new RGBColor(120, 0, 120));		// 1 = grayish/greenish/purple, espectially green

            rgb_array.Add(new RGBColor(40, 40, 48));		// 2 = lt purple
            rgb_array.Add(new RGBColor(36, 40, 56));		// 3 = 
            rgb_array.Add(new RGBColor(32, 40, 64));		// 4 = 
            rgb_array.Add(new RGBColor(28, 40, 72));		// 5 = 
            rgb_array.Add(new RGBColor(24, 40, 80));		// 6 = 
            rgb_array.Add(new RGBColor(20, 40, 80));		// 7 = 
            rgb_array.Add(new RGBColor(16, 40, 88));		// 8 = 
            rgb_array.Add(new RGBColor(12, 40, 88));		// 9 = 

            rgb_array.Add(new RGBColor(8, 0, 96));			// 10= 
            rgb_array.Add(new RGBColor(4, 40, 96));			// 11= 
            rgb_array.Add(new RGBColor(0, 32, 104));		// 12= blue
            rgb_array.Add(new RGBColor(8, 24, 104));		// 13= 
            rgb_array.Add(new RGBColor(16, 16, 112));		// 14= 
            rgb_array.Add(new RGBColor(24, 24, 112));		// 15= 
            rgb_array.Add(new RGBColor(32, 32, 120));		// 16= 
            rgb_array.Add(new RGBColor(40, 40, 120));		// 17= 

            rgb_array.Add(new RGBColor(32, 44, 128));		// 18= teal 
            rgb_array.Add(new RGBColor(24, 48, 128));		// 19= 
            rgb_array.Add(new RGBColor(16, 52, 132));		// 20= 
            rgb_array.Add(new RGBColor(8, 56, 136));		// 21= 
            rgb_array.Add(new RGBColor(0, 60, 128));		// 22= green
            rgb_array.Add(new RGBColor(0, 64, 132));		// 23= 
            rgb_array.Add(new RGBColor(0, 60, 136));		// 24= 
            rgb_array.Add(new RGBColor(0, 60, 140));		// 25= 
            rgb_array.Add(new RGBColor(0, 64, 140));		// 26= 
            rgb_array.Add(new RGBColor(0, 68, 140));		// 27= 
            rgb_array.Add(new RGBColor(0, 72, 140));		// 28= 
            rgb_array.Add(new RGBColor(0, 76, 144));		// 29= 
            rgb_array.Add(new RGBColor(0, 80, 144));		// 30= 
            rgb_array.Add(new RGBColor(0, 80, 144));		// 31= 
            rgb_array.Add(new RGBColor(0, 80, 148));		// 32= 
            rgb_array.Add(new RGBColor(0, 80, 152));		// 33= 
            rgb_array.Add(new RGBColor(0, 80, 156));		// 34= 
            rgb_array.Add(new RGBColor(0, 84, 160));		// 35= 
            rgb_array.Add(new RGBColor(0, 88, 160));		// 36= 
            rgb_array.Add(new RGBColor(0, 92, 160));		// 37= 
            rgb_array.Add(new RGBColor(0, 96, 160));		// 38= 
            rgb_array.Add(new RGBColor(0, 100, 160));		// 39= 
            rgb_array.Add(new RGBColor(0, 100, 164));		// 40= 
            rgb_array.Add(new RGBColor(0, 100, 168));		// 41= 
            rgb_array.Add(new RGBColor(0, 100, 172));		// 42= 
            rgb_array.Add(new RGBColor(0, 100, 176));		// 43= 
            rgb_array.Add(new RGBColor(0, 100, 180));		// 44= 
            rgb_array.Add(new RGBColor(0, 104, 180));		// 45= 
            rgb_array.Add(new RGBColor(0, 108, 180));		// 46= 
            rgb_array.Add(new RGBColor(0, 112, 180));		// 47= 
            rgb_array.Add(new RGBColor(0, 116, 180));		// 48= 
            rgb_array.Add(new RGBColor(0, 120, 184));		// 49= 

            rgb_array.Add(new RGBColor(0, 120, 188));		// 50= 
            rgb_array.Add(new RGBColor(0, 120, 192));		// 51= 
            rgb_array.Add(new RGBColor(0, 120, 196));		// 52= 
            rgb_array.Add(new RGBColor(0, 120, 200));		// 53= 
            rgb_array.Add(new RGBColor(0, 124, 200));		// 54= 
            rgb_array.Add(new RGBColor(0, 128, 204));		// 55= 
            rgb_array.Add(new RGBColor(0, 132, 204));		// 56= 
            rgb_array.Add(new RGBColor(0, 136, 208));		// 57= 
            rgb_array.Add(new RGBColor(0, 140, 208));		// 58= 
            rgb_array.Add(new RGBColor(0, 144, 212));		// 59= 
            rgb_array.Add(new RGBColor(0, 152, 212));		// 60= 
            rgb_array.Add(new RGBColor(0, 160, 212));		// 61= 
            rgb_array.Add(new RGBColor(0, 168, 212));		// 62= 
            rgb_array.Add(new RGBColor(0, 176, 212));		// 63= 
            rgb_array.Add(new RGBColor(0, 184, 216));		// 64= 
            rgb_array.Add(new RGBColor(0, 192, 216));		// 65= 
            rgb_array.Add(new RGBColor(0, 200, 220));		// 66= 
            rgb_array.Add(new RGBColor(0, 208, 220));		// 67= 
            rgb_array.Add(new RGBColor(0, 208, 224));		// 68= 
            rgb_array.Add(new RGBColor(0, 216, 224));		// 69= 
            rgb_array.Add(new RGBColor(0, 216, 228));		// 70= 
            rgb_array.Add(new RGBColor(8, 224, 228));		// 71= 
            rgb_array.Add(new RGBColor(16, 224, 232));		// 72= 
            rgb_array.Add(new RGBColor(24, 232, 232));		// 73= 
            rgb_array.Add(new RGBColor(32, 232, 236));		// 74= 
            rgb_array.Add(new RGBColor(40, 232, 236));		// 75= 
            rgb_array.Add(new RGBColor(48, 232, 240));		// 76= 
            rgb_array.Add(new RGBColor(56, 240, 240));		// 77= cyan/aqua

            rgb_array.Add(new RGBColor(64, 240, 228));		// 78 = cyan to green
            rgb_array.Add(new RGBColor(72, 240, 216));		// 79 = 
            rgb_array.Add(new RGBColor(80, 240, 204));		// 80 = 
            rgb_array.Add(new RGBColor(88, 240, 192));		// 81 = 
            rgb_array.Add(new RGBColor(96, 240, 180));		// 82 = 
            rgb_array.Add(new RGBColor(88, 240, 168));		// 83 = 
            rgb_array.Add(new RGBColor(80, 240, 156));		// 84 = 
            rgb_array.Add(new RGBColor(72, 240, 144));		// 85 = 
            rgb_array.Add(new RGBColor(64, 240, 132));		// 86 = 
            rgb_array.Add(new RGBColor(56, 240, 120));		// 87 = 
            rgb_array.Add(new RGBColor(48, 240, 112));		// 88 = 
            rgb_array.Add(new RGBColor(40, 240, 104));		// 89 = 

            rgb_array.Add(new RGBColor(32, 240, 96));		// 90 = 
            rgb_array.Add(new RGBColor(24, 240, 88));		// 91 = 
            rgb_array.Add(new RGBColor(16, 240, 80));		// 92 = 
            rgb_array.Add(new RGBColor(8, 240, 72));		// 93 = 
            rgb_array.Add(new RGBColor(16, 240, 64));		// 94 = 
            rgb_array.Add(new RGBColor(24, 240, 64));		// 95 = 
            rgb_array.Add(new RGBColor(32, 240, 64));		// 96 = 
            rgb_array.Add(new RGBColor(40, 240, 72));		// 97 = 
            rgb_array.Add(new RGBColor(40, 240, 64));		// 98 = 
            rgb_array.Add(new RGBColor(40, 240, 56));		// 99 = 
            rgb_array.Add(new RGBColor(40, 240, 48));		// 100= 
            rgb_array.Add(new RGBColor(40, 240, 40));		// 101= 
            rgb_array.Add(new RGBColor(44, 244, 40));		// 102= 
            rgb_array.Add(new RGBColor(44, 244, 40));		// 103= 
            rgb_array.Add(new RGBColor(48, 240, 40));		// 104= 
            rgb_array.Add(new RGBColor(52, 236, 40));		// 105= 
            rgb_array.Add(new RGBColor(56, 232, 40));		// 106= 
            rgb_array.Add(new RGBColor(60, 228, 40));		// 107= 
            rgb_array.Add(new RGBColor(64, 224, 40));		// 108= 
            rgb_array.Add(new RGBColor(68, 220, 40));		// 109= 
            rgb_array.Add(new RGBColor(72, 216, 40));		// 110= 
            rgb_array.Add(new RGBColor(76, 212, 40));		// 111= 
            rgb_array.Add(new RGBColor(80, 208, 40));		// 112= 
            rgb_array.Add(new RGBColor(84, 204, 40));		// 113= 
            rgb_array.Add(new RGBColor(88, 200, 40));		// 114= 
            rgb_array.Add(new RGBColor(92, 196, 40));		// 115= 
            rgb_array.Add(new RGBColor(96, 192, 40));		// 116= 
            rgb_array.Add(new RGBColor(100, 188, 40));		// 117= 
            rgb_array.Add(new RGBColor(104, 184, 40));		// 118= 
            rgb_array.Add(new RGBColor(108, 180, 48));		// 119= 
            rgb_array.Add(new RGBColor(112, 176, 52));		// 120= 

            rgb_array.Add(new RGBColor(116, 172, 56));		// 121= 
            rgb_array.Add(new RGBColor(120, 168, 60));		// 122= 
            rgb_array.Add(new RGBColor(124, 164, 60));		// 123= 
            rgb_array.Add(new RGBColor(128, 160, 60));		// 124= 
            rgb_array.Add(new RGBColor(132, 156, 60));		// 125= 
            rgb_array.Add(new RGBColor(136, 152, 60));		// 126= 
            rgb_array.Add(new RGBColor(140, 148, 60));		// 127= 
            rgb_array.Add(new RGBColor(144, 144, 60));		// 128= 
            rgb_array.Add(new RGBColor(148, 140, 60));		// 129= 
            rgb_array.Add(new RGBColor(152, 136, 60));		// 130= 
            rgb_array.Add(new RGBColor(156, 132, 60));		// 131= 
            rgb_array.Add(new RGBColor(160, 128, 60));		// 132= 
            rgb_array.Add(new RGBColor(164, 124, 60));		// 133= 
            rgb_array.Add(new RGBColor(168, 120, 60));		// 134= 
            rgb_array.Add(new RGBColor(172, 116, 60));		// 135= 
            rgb_array.Add(new RGBColor(176, 112, 60));		// 136= 
            rgb_array.Add(new RGBColor(180, 108, 56));		// 137= 
            rgb_array.Add(new RGBColor(184, 104, 52));		// 138= 
            rgb_array.Add(new RGBColor(188, 100, 48));		// 139= 
            rgb_array.Add(new RGBColor(188, 96, 44));		// 140= 
            rgb_array.Add(new RGBColor(188, 92, 40));		// 141= 
            rgb_array.Add(new RGBColor(188, 88, 36));		// 142= 
            rgb_array.Add(new RGBColor(192, 84, 32));		// 143= 
            rgb_array.Add(new RGBColor(196, 80, 28));		// 144= 
            rgb_array.Add(new RGBColor(200, 76, 24));		// 145= 
            rgb_array.Add(new RGBColor(200, 72, 20));		// 146= 
            rgb_array.Add(new RGBColor(204, 68, 20));		// 147= 
            rgb_array.Add(new RGBColor(204, 64, 16));		// 148= 
            rgb_array.Add(new RGBColor(208, 60, 16));		// 149= 

            rgb_array.Add(new RGBColor(208, 56, 12));		// 150= 
            rgb_array.Add(new RGBColor(212, 52, 12));		// 151= 
            rgb_array.Add(new RGBColor(212, 48, 8));		// 152= 
            rgb_array.Add(new RGBColor(216, 44, 8));		// 153= 
            rgb_array.Add(new RGBColor(216, 40, 4));		// 154= 
            rgb_array.Add(new RGBColor(220, 36, 0));		// 155= 
            rgb_array.Add(new RGBColor(224, 32, 8));		// 156= 
            rgb_array.Add(new RGBColor(228, 28, 0));		// 157= 
            rgb_array.Add(new RGBColor(232, 24, 0));		// 158= 
            rgb_array.Add(new RGBColor(236, 20, 0));		// 159= 
            rgb_array.Add(new RGBColor(240, 16, 0));		// 160= 
            rgb_array.Add(new RGBColor(244, 12, 0));		// 161= 
            rgb_array.Add(new RGBColor(248, 8, 0));			// 162= red
            rgb_array.Add(new RGBColor(252, 0, 0));			// 163= 

            rgb_array.Add(new RGBColor(252, 4, 4));			// 164  = red to pink
            rgb_array.Add(new RGBColor(252, 8, 8));			// 165  = 
            rgb_array.Add(new RGBColor(252, 12, 12));		// 166  = 
            rgb_array.Add(new RGBColor(252, 16, 16));		// 167  = 
            rgb_array.Add(new RGBColor(252, 20, 20));		// 168  = 
            rgb_array.Add(new RGBColor(252, 24, 24));		// 169  = 
            rgb_array.Add(new RGBColor(252, 28, 28));		// 170  = 
            rgb_array.Add(new RGBColor(252, 32, 32));		// 171  = 
            rgb_array.Add(new RGBColor(252, 36, 36));		// 172  = 
            rgb_array.Add(new RGBColor(252, 40, 40));		// 173  = 
            rgb_array.Add(new RGBColor(252, 44, 44));		// 174  = 
            rgb_array.Add(new RGBColor(252, 48, 48));		// 175  = 
            rgb_array.Add(new RGBColor(252, 52, 52));		// 176  = 
            rgb_array.Add(new RGBColor(252, 56, 56));		// 177  = 
            rgb_array.Add(new RGBColor(252, 60, 60));		// 178  = 
            rgb_array.Add(new RGBColor(252, 64, 64));		// 179  = 
            rgb_array.Add(new RGBColor(252, 68, 68));		// 180  = 
            rgb_array.Add(new RGBColor(252, 72, 72));		// 181  = 
            rgb_array.Add(new RGBColor(252, 76, 76));		// 182  = 
            rgb_array.Add(new RGBColor(252, 80, 80));		// 183  = 
            rgb_array.Add(new RGBColor(248, 84, 84));		// 184  = pink
            rgb_array.Add(new RGBColor(248, 88, 88));		// 185  = 
            rgb_array.Add(new RGBColor(248, 92, 92));		// 186  = 
            rgb_array.Add(new RGBColor(248, 96, 96));		// 187  = 
            rgb_array.Add(new RGBColor(248, 100, 100));		// 188  = 
            rgb_array.Add(new RGBColor(248, 104, 104));		// 189  = 
            rgb_array.Add(new RGBColor(248, 108, 108));		// 190  = 
            rgb_array.Add(new RGBColor(248, 112, 112));		// 191  = 
            rgb_array.Add(new RGBColor(248, 116, 116));		// 192  = 
            rgb_array.Add(new RGBColor(248, 120, 120));		// 193  = 
            rgb_array.Add(new RGBColor(248, 120, 120));		// 194  = 
            rgb_array.Add(new RGBColor(248, 124, 124));		// 195  = 
            rgb_array.Add(new RGBColor(248, 128, 128));		// 196  = 
            rgb_array.Add(new RGBColor(248, 132, 132));		// 197  = 
            rgb_array.Add(new RGBColor(248, 136, 136));		// 198  = 
            rgb_array.Add(new RGBColor(248, 140, 140));		// 199  = 
            rgb_array.Add(new RGBColor(248, 144, 144));		// 200  = 
            rgb_array.Add(new RGBColor(248, 148, 148));		// 201  = 
            rgb_array.Add(new RGBColor(248, 152, 152));		// 202  = 
            rgb_array.Add(new RGBColor(248, 156, 156));		// 203  = 
            rgb_array.Add(new RGBColor(248, 160, 160));		// 204  = 
            rgb_array.Add(new RGBColor(248, 164, 164));		// 205  = 
            rgb_array.Add(new RGBColor(248, 168, 168));		// 206  = 
            rgb_array.Add(new RGBColor(248, 172, 172));		// 207  = 
            rgb_array.Add(new RGBColor(248, 176, 176));		// 208  = 
            rgb_array.Add(new RGBColor(248, 180, 180));		// 209  = 
            rgb_array.Add(new RGBColor(248, 184, 184));		// 210  = 
            rgb_array.Add(new RGBColor(248, 188, 188));		// 211  = 
            rgb_array.Add(new RGBColor(248, 192, 192));		// 212  = 
            rgb_array.Add(new RGBColor(248, 196, 196));		// 213  = 
            rgb_array.Add(new RGBColor(248, 200, 200));		// 214  = 
            rgb_array.Add(new RGBColor(248, 204, 204));		// 215  = 
            rgb_array.Add(new RGBColor(248, 208, 208));		// 216  = 
            rgb_array.Add(new RGBColor(248, 212, 212));		// 217  = 
            rgb_array.Add(new RGBColor(248, 216, 216));		// 218  = 
            rgb_array.Add(new RGBColor(248, 220, 220));		// 219  = 
            rgb_array.Add(new RGBColor(248, 224, 224));		// 220  = 
            rgb_array.Add(new RGBColor(248, 228, 228));		// 221  = 
            rgb_array.Add(new RGBColor(248, 232, 232));		// 222  = 
            rgb_array.Add(new RGBColor(248, 236, 236));		// 223  = 
            rgb_array.Add(new RGBColor(248, 240, 240));		// 224  = 



            rgb_array.Add(new RGBColor(244, 244, 244));		// 225 = pale pink to lt. purple
            rgb_array.Add(new RGBColor(240, 240, 248));		// 226 = 
            rgb_array.Add(new RGBColor(236, 236, 248));		// 227 = 
            rgb_array.Add(new RGBColor(232, 232, 248));		// 228 = 
            rgb_array.Add(new RGBColor(228, 228, 248));		// 229 = 
            rgb_array.Add(new RGBColor(224, 224, 248));		// 230 = 
            rgb_array.Add(new RGBColor(220, 220, 248));		// 231 = 
            rgb_array.Add(new RGBColor(216, 216, 248));		// 232 = 
            rgb_array.Add(new RGBColor(212, 212, 248));		// 233 = 
            rgb_array.Add(new RGBColor(208, 208, 248));		// 234 = 
            rgb_array.Add(new RGBColor(204, 204, 248));		// 235 = 
            rgb_array.Add(new RGBColor(200, 200, 248));		// 236 = 
            rgb_array.Add(new RGBColor(196, 196, 248));		// 237 = 
            rgb_array.Add(new RGBColor(192, 192, 248));		// 238 = 
            rgb_array.Add(new RGBColor(188, 188, 248));		// 239 = 
            rgb_array.Add(new RGBColor(184, 184, 248));		// 240 = 
            rgb_array.Add(new RGBColor(180, 180, 248));		// 241 = 
            rgb_array.Add(new RGBColor(176, 176, 248));		// 242 = 
            rgb_array.Add(new RGBColor(172, 172, 248));		// 243 = 
            rgb_array.Add(new RGBColor(168, 168, 248));		// 244 = 
            rgb_array.Add(new RGBColor(164, 164, 248));		// 245 = 
            rgb_array.Add(new RGBColor(160, 160, 248));		// 246 = 
            rgb_array.Add(new RGBColor(156, 156, 248));		// 247 = blue to lt purple, espectially, if Max = 0 gr =128
            rgb_array.Add(new RGBColor(152, 152, 244));		// 248 = 
            rgb_array.Add(new RGBColor(148, 148, 244));		// 249 = 
            rgb_array.Add(new RGBColor(152, 144, 240));		// 250 = 
            rgb_array.Add(new RGBColor(152, 140, 240));		// 251 = 
            rgb_array.Add(new RGBColor(152, 136, 236));		// 252 = 
            rgb_array.Add(new RGBColor(152, 132, 236));		// 253 = 
            rgb_array.Add(new RGBColor(152, 128, 232));		// 254 = purple
            // The last entry returns to black, so both ends of the range share the same colour.
            rgb_array.Add(new RGBColor(0, 0, 0));			// 255 = black

            // The 256 rows become one segment, exactly like the two glow tables.
            ArrayList returnValue = new ArrayList();
            returnValue.Add(rgb_array.ToArray(typeof(RGBColor)));
            return returnValue;

        }

        /// <summary>
        /// One-colour gradient that always starts at black. For the "Black" entry this gives two
        /// identical black stops.
        /// </summary>
        private ArrayList CreateGradient(RGBColor gradientColor)
        {
            return CreateGradient(new RGBColor(0,0,0), gradientColor);
        }

        /// <summary>
        /// Two stops, minColor first and maxColor second, forming a single segment in the outer
        /// list.
        /// </summary>
        private ArrayList CreateGradient(RGBColor minColor, RGBColor maxColor)
        {
            ArrayList colors = new ArrayList();
            colors.Add(minColor);
            colors.Add(maxColor);

            ArrayList returnValue = new ArrayList();
            // The typed copy is stored as the only element, matching the shape that every other
            // builder returns.
            returnValue.Add(colors.ToArray(typeof(RGBColor)));
            return returnValue;        
        }

        /// <summary>
        /// Three stops in one segment: blue, black, red, with black in the middle of the range.
        /// </summary>
        private ArrayList CreateRedBlueGradient()
        {
            ArrayList colors = new ArrayList();
            colors.Add(new RGBColor(0, 0, 255));
            colors.Add(new RGBColor(0, 0, 0));
            colors.Add(new RGBColor(255, 0, 0));

            ArrayList returnValue = new ArrayList();
            returnValue.Add(colors.ToArray(typeof(RGBColor)));
            return returnValue;
        }

        /// <summary>
        /// Computes 256 colours from a parametric curve instead of a table. For index i, a = i/256
        /// runs from 0 up to 255/256, and x grows linearly with a. v = sqrt(1.5)·a·(1−a) is a bump
        /// that is 0 at both ends and peaks at a = 0.5. The sine and cosine of (20a + 20) rotate
        /// the (vx, vy) offset, and each channel adds its own mix of that offset to a shared 2x
        /// term before scaling by mult.
        /// </summary>
        private ArrayList CreatePseudo()
        {
            RGBColor[] colorArray = new RGBColor[256];

            double sqrt_3 = Math.Sqrt(3.0);
            double sqrt_1_5 = Math.Sqrt(1.5);

            // mult = 255/(2·sqrt 3) ≈ 73.61, so the shared 2x term equals 255 at a = 1. Because a
            // stops at 255/256, that term reaches only about 254.
            double mult = 255.0 / (2 * Math.Sqrt(3.0));

            // cos_135 ≈ 2.732 and cos_225 ≈ −0.732. They act as the weights on vx and vy in the
            // red and green formulas, with their roles swapped between the two channels.
            double cos_135 = 1.0 + Math.Sqrt(3.0);
            double cos_225 = 1.0 - Math.Sqrt(3.0);

            // b scales how fast the angle turns: over the whole range the angle moves from 20 to
            // just under 40 radians.
            double b = 20.0;

            // Worked example, i = 128: a = 0.5, x ≈ 0.866, v ≈ 0.306. The angle is 30 rad, with
            // sin ≈ −0.988 and cos ≈ 0.154, so vx ≈ −0.303 and vy ≈ 0.047. That gives R ≈
            // 73.61·(2.732·−0.303 − 0.732·0.047 + 1.732) ≈ 64, G ≈ 153 and B ≈ 165. At i = 0 every
            // term is 0, giving black.
            for (int i = 0; i < colorArray.Length; i++)
            {
                // Dividing by the array length (256), not 255, means a never quite reaches 1 at
                // the last index.
                double a = (double)i / (double)colorArray.Length;
                double x = sqrt_3 * a;
                // Because of the (1−a) factor the offset vanishes at both ends, so the colours
                // near black and near the top are close to grey.
                double v = sqrt_1_5 * a * (1.0 - a);
                double vx = v * Math.Sin(b * a + 20.0);
                double vy = v * Math.Cos(b * a + 20.0);
                // The (byte) cast drops the fraction, so 64.1 becomes 64. The channel fields are
                // written straight into the array elements rather than through the RGBColor
                // constructor.
                colorArray[i].R = (byte)(mult * ((cos_135 * vx) + (cos_225 * vy) + (2.0 * x)));
                colorArray[i].G = (byte)(mult * ((cos_225 * vx) + (cos_135 * vy) + (2.0 * x)));
                // Blue gives vx and vy the same negative weight, so it moves against their sum
                // while sharing the 2x ramp with red and green.
                colorArray[i].B = (byte)(mult * ((-2.0 * vx) + (-2.0 * vy) + (2.0 * x)));

            }

            // The computed array is already an RGBColor[], so it is added directly as the single
            // segment without a ToArray copy.
            ArrayList returnValue = new ArrayList();
            returnValue.Add(colorArray);
            return returnValue;
        }

        /// <summary>
        /// Produces one entry per whole hue value from 0 to 359, each from RGBColor.FromHSV with
        /// 255 as its other two arguments. The result is 360 stops in a single segment.
        /// </summary>
        private ArrayList CreateHueSweep()
        {
            RGBColor[] colorArray = new RGBColor[360];
            for (int i = 0; i < colorArray.Length; ++i)
                colorArray[i] = RGBColor.FromHSV(i, 255, 255);

            ArrayList returnValue = new ArrayList();
            returnValue.Add(colorArray);
            return returnValue;
        }

        /// <summary>
        /// Eight stops in one segment. They begin and end at black and pass through green, cyan,
        /// blue, magenta, red and yellow in between.
        /// </summary>
        private ArrayList CreateAllColors()
        {
            ArrayList colors = new ArrayList();
            colors.Add(new RGBColor(0, 0, 0));
            colors.Add(new RGBColor(0, 255, 0));
            colors.Add(new RGBColor(0, 255, 255));
            colors.Add(new RGBColor(0, 0, 255));
            colors.Add(new RGBColor(255, 0, 255));
            colors.Add(new RGBColor(255, 0, 0));
            colors.Add(new RGBColor(255, 255, 0));
            colors.Add(new RGBColor(0, 0, 0));

            ArrayList returnValue = new ArrayList();
            returnValue.Add(colors.ToArray(typeof(RGBColor)));
            return returnValue;
        }

        /// <summary>
        /// Thirteen fixed stops in one segment, running from (79,0,99) through blues, greens and
        /// oranges to (255,0,159).
        /// </summary>
        private ArrayList CreateThermo()
        {
            ArrayList colors = new ArrayList();
            colors.Add(new RGBColor(79, 0, 99));
            colors.Add(new RGBColor(93, 35, 179));
            colors.Add(new RGBColor(75, 75, 195));
            colors.Add(new RGBColor(47, 103, 163));
            colors.Add(new RGBColor(0, 123, 123));
            colors.Add(new RGBColor(0, 135, 39));
            colors.Add(new RGBColor(35, 139, 0));
            colors.Add(new RGBColor(127, 139, 0));
            colors.Add(new RGBColor(175, 131, 0));
            colors.Add(new RGBColor(211, 107, 0));
            colors.Add(new RGBColor(247, 51, 0));
            colors.Add(new RGBColor(255, 0, 71));
            colors.Add(new RGBColor(255, 0, 159));

            ArrayList returnValue = new ArrayList();
            returnValue.Add(colors.ToArray(typeof(RGBColor)));
            return returnValue;
        }

        /// <summary>
        /// Builds sixteen separate two-stop segments, each running from black to a saturated hue.
        /// The hues are i·22.5 for i = 0 to 15, that is 0, 22.5, 45 up to 337.5. Since 16 × 22.5 =
        /// 360, the steps cover the circle without repeating hue 0.
        /// </summary>
        private ArrayList CreateColoredGrey()
        {
            ArrayList colors = new ArrayList();
            for (int i = 0; i < 16; ++i)
            {
                // A new array is made on each pass, so each segment is a separate object rather
                // than one array added sixteen times.
                RGBColor[] colorArray = new RGBColor[2];
                colorArray[0] = new RGBColor(0, 0, 0);
                // The hue here is a fractional double, unlike the whole-number hues in
                // CreateHueSweep.
                colorArray[1] = RGBColor.FromHSV(i * 22.5, 255, 255);
                colors.Add(colorArray);
            }

            // The outer list already holds the segments, so it is returned as is, without the
            // extra wrapping the single-segment builders use.
            return colors;
        }

        /// <summary>
        /// Three two-stop segments in the outer list, in this order: black to pure red, black to
        /// pure green, black to pure blue.
        /// </summary>
        private ArrayList CreatePop()
        {
            ArrayList returnValue = new ArrayList();
            // A fresh list is created for each segment. Reusing one list without clearing it would
            // leave the second segment with four colours and the third with six.
            ArrayList tempArray = null;

            // Red pop
            tempArray = new ArrayList();
            tempArray.Add(new RGBColor(0, 0, 0));
            tempArray.Add(new RGBColor(255, 0, 0));
            returnValue.Add(tempArray.ToArray(typeof(RGBColor)));

            // Green pop
            tempArray = new ArrayList();
            tempArray.Add(new RGBColor(0, 0, 0));
            tempArray.Add(new RGBColor(0, 255, 0));
            returnValue.Add(tempArray.ToArray(typeof(RGBColor)));

            // Blue pop
            tempArray = new ArrayList();
            tempArray.Add(new RGBColor(0, 0, 0));
            tempArray.Add(new RGBColor(0, 0, 255));
            returnValue.Add(tempArray.ToArray(typeof(RGBColor)));


            // The outer list now holds three RGBColor[] arrays, each of length 2.
            return returnValue;
        }

        /// <summary>
        /// Twelve stops in one segment: the five sea stops of CreateGeoSea followed by the seven
        /// land stops of CreateGeoLand, as the table in the block comment lists them.
        /// </summary>
        private ArrayList CreateGeoLandAndSea()
        {
            /*
            Land and Sea:
            
            index index red green blue
            ---------------------------------------
            0 0 5 77 175
            1 1 1 168 255
            2 2 50 254 242
            3 3 146 246 240
            4 4 118 248 201
            5 5 2 204 40
            6 6 27 255 32
            7 7 182 254 42
            8 8 243 247 133
            9 9 249 206 103
            10 10 250 138 94
            11 11 121 54 9
            ---------------------------------------
            */

            ArrayList colors = new ArrayList();
            // The first five rows are identical to CreateGeoSea, so an edit here changes "Geo
            // (L&S)" but not "Geo (S)" unless both are edited.
            colors.Add(new RGBColor(5, 77, 175));
            colors.Add(new RGBColor(1, 168, 255));
            colors.Add(new RGBColor(50, 254, 242));
            colors.Add(new RGBColor(146, 246, 240));
            colors.Add(new RGBColor(118, 248, 201));
            // From this row on, the stops equal those of CreateGeoLand in the same order.
            colors.Add(new RGBColor(2, 204, 40));
            colors.Add(new RGBColor(27, 255, 32));
            colors.Add(new RGBColor(182, 254, 42));
            colors.Add(new RGBColor(243, 247, 133));
            colors.Add(new RGBColor(249, 206, 103));
            colors.Add(new RGBColor(250, 138, 94));
            // The last stop, (121,54,9), closes the range; it is also the last stop of the
            // land-only table.
            colors.Add(new RGBColor(121, 54, 9));

            ArrayList returnValue = new ArrayList();
            returnValue.Add(colors.ToArray(typeof(RGBColor)));
            return returnValue;
        }

        /// <summary>
        /// Seven stops in one segment, the land part of "Geo (L&amp;S)", from (2,204,40) to
        /// (121,54,9).
        /// </summary>
        private ArrayList CreateGeoLand()
        {
            /*
            Land:

            index index red green blue
            ---------------------------------------
            0 0 2 204 40
            1 1 27 255 32
            2 2 182 254 42
            3 3 243 247 133
            4 4 249 206 103
            5 5 250 138 94
            6 6 121 54 9
            ---------------------------------------
            */

            ArrayList colors = new ArrayList();
            colors.Add(new RGBColor(2, 204, 40));
            colors.Add(new RGBColor(27, 255, 32));
            colors.Add(new RGBColor(182, 254, 42));
            colors.Add(new RGBColor(243, 247, 133));
            colors.Add(new RGBColor(249, 206, 103));
            colors.Add(new RGBColor(250, 138, 94));
            colors.Add(new RGBColor(121, 54, 9));

            ArrayList returnValue = new ArrayList();
            returnValue.Add(colors.ToArray(typeof(RGBColor)));
            return returnValue;
        }

        /// <summary>
        /// Five stops in one segment, the sea part of "Geo (L&amp;S)", from (5,77,175) to
        /// (118,248,201).
        /// </summary>
        private ArrayList CreateGeoSea()
        {
            /*
            Sea:

            index index red green blue
            ---------------------------------------
            0 0 5 77 175
            1 1 1 168 255
            2 2 50 254 242
            3 3 146 246 240
            4 4 118 248 201
            ---------------------------------------
            */
                                                                                
            ArrayList colors = new ArrayList();
            // These rows must match the first five of CreateGeoLandAndSea for the two palettes to
            // agree at the sea end.
            colors.Add(new RGBColor(5, 77, 175));
            colors.Add(new RGBColor(1, 168, 255));
            colors.Add(new RGBColor(50, 254, 242));
            colors.Add(new RGBColor(146, 246, 240));
            colors.Add(new RGBColor(118, 248, 201));

            ArrayList returnValue = new ArrayList();
            returnValue.Add(colors.ToArray(typeof(RGBColor)));
            return returnValue;
        }

    }
}
