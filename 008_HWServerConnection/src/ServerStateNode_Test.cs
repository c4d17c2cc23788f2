/*
 * Server state node named "Test" that exposes test and playground values. Three double and three
 * int test entries are writable, and each is paired with a read-only name entry. The playground
 * has a title, two double values, two sliders with read-only labels and bounds, and two button
 * labels. The node also takes dynamic children, each a ServerStateNode_TestEntry created by
 * CreateDynamicChildNode.
 */
using SoftwarePatterns;

namespace HWServerConnection
{
    public class ServerStateNode_Test
        : ServerStateNode
    {
        /// <summary>
        /// Writable test values, all created with default 0.
        /// </summary>
        public ITSubjectEntry<double> TestDouble1ID, TestDouble2ID, TestDouble3ID;
        public ITSubjectEntry<int>    TestInt1ID, TestInt2ID, TestInt3ID;

        /// <summary>
        /// Read-only names for the six test values, created as empty strings.
        /// </summary>
        public ITSubjectEntryReadOnly<string> NameTestDouble1ID, NameTestDouble2ID, NameTestDouble3ID;
        public ITSubjectEntryReadOnly<string> NameTestInt1ID, NameTestInt2ID, NameTestInt3ID;
        
        public ITSubjectEntryReadOnly<string> PlaygroundTitle;
        public ITSubjectEntryReadOnly<string> PlaygroundValue1Label;
        public ITSubjectEntry<double>         PlaygroundValue1;
        public ITSubjectEntryReadOnly<string> PlaygroundValue2Label;
        public ITSubjectEntry<double>         PlaygroundValue2;
        public ITSubjectEntryReadOnly<string> PlaygroundSlider1Label;
        /// <summary>
        /// Slider bounds are read-only through this node, while PlaygroundSlider1Value and
        /// PlaygroundSlider2Value are writable.
        /// </summary>
        public ITSubjectEntryReadOnly<int>    PlaygroundSlider1Min;
        public ITSubjectEntryReadOnly<int>    PlaygroundSlider1Max;
        public ITSubjectEntry<int>            PlaygroundSlider1Value;
        public ITSubjectEntryReadOnly<string> PlaygroundSlider2Label;
        public ITSubjectEntryReadOnly<int>    PlaygroundSlider2Min;
        public ITSubjectEntryReadOnly<int>    PlaygroundSlider2Max;
        public ITSubjectEntry<int>            PlaygroundSlider2Value;
        public ITSubjectEntryReadOnly<string> PlaygroundButton1Label;
        public ITSubjectEntryReadOnly<string> PlaygroundButton2Label;

        public static string StaticNodeName
        {
            get { return "Test"; }
        }
        /// <summary>
        /// Entries are created both before and after the registration of dynamic "Test_Entry"
        /// children, in the order shown.
        /// </summary>
        public ServerStateNode_Test()
             : base(StaticNodeName)
        {
            //Create Entries
            TestDouble1ID       = CreateConnectedEntry<double>("TestDouble1ID", 0.0);
            TestDouble2ID       = CreateConnectedEntry<double>("TestDouble2ID", 0.0);
            TestDouble3ID       = CreateConnectedEntry<double>("TestDouble3ID", 0.0);
            TestInt1ID          = CreateConnectedEntry<int>("TestInt1ID", 0);
            TestInt2ID          = CreateConnectedEntry<int>("TestInt2ID", 0);
            TestInt3ID          = CreateConnectedEntry<int>("TestInt3ID", 0);

            NameTestDouble1ID   = CreateConnectedEntry<string>("NameTestDouble1ID", "");
            NameTestDouble2ID   = CreateConnectedEntry<string>("NameTestDouble2ID", "");
            NameTestDouble3ID   = CreateConnectedEntry<string>("NameTestDouble3ID", "");
            NameTestInt1ID      = CreateConnectedEntry<string>("NameTestInt1ID", "");
            NameTestInt2ID      = CreateConnectedEntry<string>("NameTestInt2ID", "");
            NameTestInt3ID      = CreateConnectedEntry<string>("NameTestInt3ID", "");

            //dynamic connection
            CreateDynamicChildrenConnection(ServerStateNode_TestEntry.StaticNodeName);

            //entries playground
            PlaygroundTitle       = CreateConnectedEntry<string>("PlaygroundTitle", "Playground");
            // Unlike the test names, the playground labels start with non-empty defaults such as
            // "Value 1:" and "Slider 1:".
            PlaygroundValue1Label = CreateConnectedEntry<string>("PlaygroundValue1Label", "Value 1:");
            PlaygroundValue1      = CreateConnectedEntry<double>("PlaygroundValue1", 0.0);
            PlaygroundValue2Label = CreateConnectedEntry<string>("PlaygroundValue2Label", "Value 2:");
            PlaygroundValue2      = CreateConnectedEntry<double>("PlaygroundValue2", 0.0);
            PlaygroundSlider1Label= CreateConnectedEntry<string>("PlaygroundSlider1Label", "Slider 1:");
            // Both sliders start with a range from 0 to 1 and a value of 0.
            PlaygroundSlider1Min  = CreateConnectedEntry<int>("PlaygroundSlider1Min", 0);
            PlaygroundSlider1Max  = CreateConnectedEntry<int>("PlaygroundSlider1Max", 1);
            PlaygroundSlider1Value= CreateConnectedEntry<int>("PlaygroundSlider1Value", 0);
            PlaygroundSlider2Label= CreateConnectedEntry<string>("PlaygroundSlider2Label", "Slider 2:");
            PlaygroundSlider2Min  = CreateConnectedEntry<int>("PlaygroundSlider2Min", 0);
            PlaygroundSlider2Max  = CreateConnectedEntry<int>("PlaygroundSlider2Max", 1);
            PlaygroundSlider2Value= CreateConnectedEntry<int>("PlaygroundSlider2Value", 0);
            PlaygroundButton1Label= CreateConnectedEntry<string>("PlaygroundButton1Label", "Button 1");
            PlaygroundButton2Label= CreateConnectedEntry<string>("PlaygroundButton2Label", "Button 2");
        }

        /// <summary>
        /// Called for each dynamic child under the "Test_Entry" name registered in the constructor,
        /// so it must return that node type.
        /// </summary>
        public override ServerStateNode CreateDynamicChildNode()
        {
            return new ServerStateNode_TestEntry();
        }
    }
}
