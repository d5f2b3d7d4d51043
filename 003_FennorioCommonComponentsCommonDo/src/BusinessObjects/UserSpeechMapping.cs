namespace Fennorio.CommonComponents.CommonDomain.BusinessObjects
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml;
    using System.Xml.Linq;
    using Diag = System.Diagnostics;

    /// <summary>
    /// The user speech mapping
    /// It is used to hold the configuration sent by application (default configuration) the configuration set by the user end 
    /// Each time the device is initialized, this object is built with the right configuration. The one from the user overrides
    /// the default configurations which are written by the application configuration user interface 
    /// </summary>
    [DataContract()]
    [CLSCompliant(true)]
    public class UserSpeechMapping
    {
        /// <summary>
        /// Name for default configuration description
        /// </summary>
        public const string FennorioDefaultDescription = "Fennorio Default";
        /// <summary>
        /// Bindings for a normal (non-shifted) press on the microphone. Each button holds at most
        /// one binding.
        /// </summary>
        private Dictionary<Button, Content> commandMapping;
 
        /// <summary>
        /// Bindings for a press while shift is active. It is read and written separately from
        /// commandMapping.
        /// </summary>
        private Dictionary<Button, Content> shiftCommandMapping;
        
        /// <summary>
        /// Foot pedal double-click bindings. SetCommand and GetCommand reach this table through
        /// their shiftOn flag when footPedal is true.
        /// </summary>
        private Dictionary<Button, Content> footPedalDoubleClickMapping;
        
        /// <summary>
        /// Foot pedal single-click bindings. Deserialize fills this table with transport defaults
        /// when the XML has no section for it.
        /// </summary>
        private Dictionary<Button, Content> footPedalSinglelickMapping;

        /// <summary>
        /// Specify is the Record is toggle or independant from Stop and Pause
        /// </summary>
        public bool UseToggleRecord 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Specify if Play is toggle or independant from Pause
        /// </summary>
        public bool UseTogglePlay 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Specify whether the configuration is default
        /// The configuration is default if no configuration has been specified by fennorio application
        /// or if the user configuration merge is not compliant with the configuration sent by Fennorio application
        /// </summary>
        [DataMember()]
        public bool IsDefaultConfig 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Speech mike user
        /// </summary>
        [DataMember()]
        public string UserKey 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Identify the speech mike configuration
        /// </summary>
        [DataMember()]
        public int ConfigKey 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Identify the default configuration
        /// </summary>
        [DataMember()]
        public int DefaultKey 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Contains xml string stating the default mapping
        /// </summary>
        [DataMember()]
        public string DefaultData 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Contains xml string stating the custom mapping configured by the user
        /// </summary>
        [DataMember()]
        public string CustomData 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Describe the configuration. It is useful to describe the dictation app id 
        /// </summary>
        [DataMember()]
        public string Description 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Double click speed for Pedal in milliseconds
        /// </summary>
        [DataMember()]
        public int FootPedalDoubleClickSpeed
        {
            get; 
            set;
        }

        /// <summary>
        /// Gets a value indicating whether HasData
        /// </summary>
        public bool HasData
        {
            get
            {
                // True once a toggle flag is set or either command dictionary exists. The
                // constructor creates both dictionaries, so an object built with new reports data
                // even when every table is empty.
                if (!(this.UseToggleRecord || this.UseTogglePlay ||
                    this.commandMapping != null || this.shiftCommandMapping != null))
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Represents the base speech mike model of the configuration(legacy case)
        /// </summary>
        [DataMember()]
        public string BaseSpeechMikeModel 
        { 
            get;
            set; 
        }

        /// <summary>
        /// Gets a value indicating whether IsFennorioDefault
        /// </summary>
        public bool IsFennorioDefault 
        {
            get
            {
                // This is an exact, case-sensitive match on Description. ValidateData relies on it
                // to keep CustomData for the default configuration.
                return this.Description == FennorioDefaultDescription;
            }
        }

        /// <summary>
        /// Initializes a new instance of the UserSpeechMapping class
        /// </summary>
        public UserSpeechMapping()
        {
            // All four tables are created up front, so callers can add and look up bindings before
            // anything has been deserialized.
            this.commandMapping = new Dictionary<Button, Content>();
            this.shiftCommandMapping = new Dictionary<Button, Content>();
            this.footPedalDoubleClickMapping = new Dictionary<Button, Content>();
            this.footPedalSinglelickMapping = new Dictionary<Button, Content>();
        }

        /// <summary>
        /// Initializes a new instance of the UserSpeechMapping class
        /// </summary>
        /// <param name="userKey">User Key for SpeechMike configuration</param>
        /// <param name="defaultKey">Default Configuration Key The highest the number, the latest the configuration is provided by Fennorio App</param>
        /// <param name="configKey">Config Key for User Configuration</param>
        /// <param name="defaultData">Defaut Configuration XML data</param>
        /// <param name="customData">Custom Configuration XML data</param>
        public UserSpeechMapping(string userKey, int defaultKey, int configKey, string defaultData, string customData)
            : this(userKey, defaultKey, configKey, defaultData, customData, string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the UserSpeechMapping class
        /// </summary>
        /// <param name="userKey">user RFID guid</param>
        /// <param name="defaultKey">default configuration key</param>
        /// <param name="configKey">current configuration key</param>
        /// <param name="defaultData">default configuration</param>
        /// <param name="customData">current configuration </param>
        /// <param name="baseSpeechMikeModel">speech mike model</param>
        public UserSpeechMapping(string userKey, int defaultKey, int configKey, string defaultData, string customData, string baseSpeechMikeModel)
            : this()
        {
            // Every field is assigned only when a user key and default data are both given.
            // Otherwise the object keeps its default values: null strings and 0 keys.
            if (!string.IsNullOrEmpty(userKey) && defaultData != null)
            {
                this.UserKey = userKey;
                this.DefaultKey = defaultKey;
                this.ConfigKey = configKey;
                this.DefaultData = defaultData;
                this.CustomData = customData;
                this.BaseSpeechMikeModel = baseSpeechMikeModel;
            }
        }

        /// <summary>
        /// Clear the speech mike configuration
        /// </summary>
        public void Clear()
        {
            // -1 marks the configuration key and the default key as unset after a clear.
            this.ConfigKey = -1;
            this.commandMapping.Clear();
            this.shiftCommandMapping.Clear();
            this.footPedalSinglelickMapping.Clear();
            this.footPedalDoubleClickMapping.Clear();
            this.CustomData = null;
            this.DefaultData = null;
            this.DefaultKey = -1;
            this.Description = null;
            this.IsDefaultConfig = false;
            this.UserKey = null;
            this.UseToggleRecord = false;
            this.UseTogglePlay = false;
            // The model is reset to an empty string rather than null, which matches the value the
            // shorter constructor passes.
            this.BaseSpeechMikeModel = string.Empty;
        }

        /// <summary>
        /// Get the mapped content for the specified device properties
        /// </summary>
        /// <param name="deviceProperties">button and state of the device</param>
        /// <returns>the mapped content, or null when nothing is mapped</returns>
        private Content? GetContent(DeviceProperties deviceProperties)
        {
            // Null means "no binding", which is different from a binding whose fields are empty.
            Content? result = null;

            if (this.HasData)
            {
                Dictionary<Button, Content> mapping;
                if (!deviceProperties.IsFootPedal)
                {
                    // For the microphone, the shift state picks the table and the double-click
                    // flag is ignored.
                    mapping = deviceProperties.IsShiftOn ? this.shiftCommandMapping : this.commandMapping;
                }
                else
                {
                    // For the foot pedal, the double-click flag picks the table and the shift
                    // state is ignored.
                    mapping = deviceProperties.IsFootPedalDoubleClick ? this.footPedalDoubleClickMapping : this.footPedalSinglelickMapping;
                }

                Content found;
                if (mapping.TryGetValue(deviceProperties.Button, out found))
                {
                    result = found;
                }
            }

            return result;
        }

        /// <summary>
        /// Get the corresponding Dsp command to a specified button
        /// </summary>
        public string GetContentCommand(Button button, bool isFootPedal = false, bool isFootPedalDoubleClick = false, bool isShiftOn = false)
        {
            Content? content = this.GetContent(new DeviceProperties(button, isFootPedal, isFootPedalDoubleClick, isShiftOn));

            if (!content.HasValue)
            {
                // An unmapped button gives an empty string rather than null.
                return string.Empty;
            }

            return content.Value.Command;
        }

        /// <summary>
        /// Get the corresponding Hotkey command to a specified button
        /// </summary>
        public string GetContentHotkey(Button button, bool isFootPedal, bool isFootPedalDoubleClick = false, bool isShiftOn = false)
        {
            string hotkeyString = string.Empty;
            Content? content = this.GetContent(new DeviceProperties(button, isFootPedal, isFootPedalDoubleClick, isShiftOn));

            // Bindings read from XML without a Hotkeys attribute have a null Hotkey: no hotkey.
            string hotkey = content.HasValue ? content.Value.Hotkey ?? string.Empty : string.Empty;
            if (hotkey.Length != 0)
            {
                // The comma-separated groups are counted only to decide when to open the
                // parenthesis. It opens on the modifier whose running count equals this group
                // count.
                string[] keys = hotkey.Split(',');
                int keyCounter = 0;

                // Tokens are split on both ',' and '+', so modifiers and keys from every group are
                // processed in a single flat pass.
                foreach (string item in hotkey.Split(',', '+'))
                {
                    string key = item.Trim();
                    switch (key)
                    {
                        case "Control":
                            keyCounter++;

                            // Example: "Control+Shift+S" has one comma group. Control reaches
                            // count 1, which equals the group count, so the output becomes "^(".
                            // Shift adds "+", S adds "s", and the closing paren gives "^(+s)".
                            if (keys.Length == keyCounter)
                            {
                                // The output uses the SendKeys notation: ^ for Control, % for Alt
                                // and + for Shift. A parenthesis groups the keys that are held
                                // together.
                                hotkeyString += "^(";
                            }
                            else
                            {
                                hotkeyString += "^";
                            }

                            break;
                        case "Alt":
                            keyCounter++;

                            if (keys.Length == keyCounter)
                            {
                                hotkeyString += "%(";
                            }
                            else
                            {
                                hotkeyString += "%";
                            }

                            break;
                        case "Shift":
                            keyCounter++;
                            if (keys.Length == keyCounter)
                            {
                                hotkeyString += "+(";
                            }
                            else
                            {
                                hotkeyString += "+";
                            }

                            break;
                        case "Back":
                            hotkeyString += "{BACKSPACE}";
                            break;
                        case "Capital":
                            hotkeyString += "{CAPSLOCK}";
                            break;
                        case "Next":
                            hotkeyString += "{PGDN}";
                            break;
                        case "PageUp":
                            hotkeyString += "{PGUP}";
                            break;
                        case "Scroll":
                            hotkeyString += "{SCROLLLOCK}";
                            break;
                        case "Pause":
                            hotkeyString += "{BREAK}";
                            break;
                        case "NumLock":
                        case "End":
                        case "Add":
                        case "Tab":
                        case "Enter":
                        case "Right":
                        case "Down":
                        case "Home":
                        case "Left":
                        case "Delete":
                        case "Insert":
                        case "Divide":
                        case "Up":
                        case "Substract":
                        case "Multiply":
                            // Example: "Delete" becomes "{DELETE}". "Control,Alt,Delete" has three
                            // groups, so neither modifier opens a parenthesis, and the result is
                            // "^%{DELETE}".
                            hotkeyString = hotkeyString + "{" + key.ToUpper() + "}";
                            break;
                        case "F10":
                        case "F11":
                        case "F12":
                        case "F13":
                        case "F1":
                        case "F2":
                        case "F3":
                        case "F4":
                        case "F5":
                        case "F6":
                        case "F7":
                        case "F8":
                        case "F9":
                            // Function keys keep their original case inside braces, as in "{F5}".
                            hotkeyString = hotkeyString + "{" + key + "}";
                            break;
                        default:
                            // Any other token is sent as lowercase text, so "S" becomes "s".
                            hotkeyString += key.ToLower();
                            break;
                    }
                }

                // A parenthesis opened by a modifier is closed at the very end, so it spans every
                // key that follows that modifier.
                if (hotkeyString.IndexOf("(") > 0)
                {
                    hotkeyString = hotkeyString + ")";
                }
            }

            return hotkeyString;
        }

        /// <summary>
        /// Define command mapping. If command is sets to None, SpeechMike remove the current mapping
        /// </summary>
        /// <param name="smButton">Button to be mapped</param>
        /// <param name="footPedal">does correspond to a footpedal button</param>
        /// <param name="shiftOn">does correspond to a shift command</param>
        /// <param name="command">physical button</param>
        /// <param name="hotkeys">command associated with the physical button</param>
        public void SetCommand(Button smButton, bool footPedal, bool shiftOn, string command, string hotkeys)
        {
            // The dictionaries are never null after construction, so this check passes on any
            // object built by a constructor.
            if (!this.HasData)
            {
                return;
            }

            if (!footPedal)
            {
                if (shiftOn)
                {
                    if (this.shiftCommandMapping.ContainsKey(smButton))
                    {
                        // The old binding is removed first so that Add below cannot throw on a
                        // duplicate key. The call therefore replaces any existing binding.
                        this.shiftCommandMapping.Remove(smButton);
                    }

                    // The command "None" leaves the button unmapped, so the call simply removes
                    // the binding.
                    if (command != Command.None.ToString())
                    {
                        Content content = new Content();
                        content.Command = command;
                        content.Hotkey = hotkeys;
                        this.shiftCommandMapping.Add(smButton, content);
                    }
                }
                else
                {
                    if (this.commandMapping.ContainsKey(smButton))
                    {
                        this.commandMapping.Remove(smButton);
                    }

                    if (command != Command.None.ToString())
                    {
                        Content content = new Content();
                        content.Command = command;
                        content.Hotkey = hotkeys;
                        this.commandMapping.Add(smButton, content);
                    }
                }
            }
            else
            {
                // For the foot pedal, shiftOn selects the double-click table rather than a shift
                // table.
                if (shiftOn)
                {
                    if (this.footPedalDoubleClickMapping.ContainsKey(smButton))
                    {
                        this.footPedalDoubleClickMapping.Remove(smButton);
                    }

                    if (command != Command.None.ToString())
                    {
                        Content content = new Content();
                        content.Command = command;
                        content.Hotkey = hotkeys;
                        this.footPedalDoubleClickMapping.Add(smButton, content);
                    }
                }
                else
                {
                    if (this.footPedalSinglelickMapping.ContainsKey(smButton))
                    {
                        this.footPedalSinglelickMapping.Remove(smButton);
                    }

                    if (command != Command.None.ToString())
                    {
                        Content content = new Content();
                        content.Command = command;
                        content.Hotkey = hotkeys;
                        this.footPedalSinglelickMapping.Add(smButton, content);
                    }
                }
            }
        }

        /// <summary>
        /// Gets all the Unique Mapped commands as a single list
        /// </summary>
        /// <returns>Unique list of mapped commands</returns>
        public List<Command> GetAllMappedCommands()
        {
            // The list stays in first-seen order and holds each command once.
            List<Command> mappedCommands = new List<Command>();

            // Union drops Content values that are equal in both Command and Hotkey.
            foreach (Content item in this.commandMapping.Values.Union(this.shiftCommandMapping.Values).Union(this.footPedalSinglelickMapping.Values).Union(this.footPedalDoubleClickMapping.Values))
            {
                // A stored command that is not a Command name is skipped.
                Command smCmd;
                if (Enum.TryParse(item.Command, true, out smCmd) && !mappedCommands.Contains(smCmd))
                {
                    mappedCommands.Add(smCmd);
                }
            }

            return mappedCommands;
        }

        /// <summary>
        /// Get command and hotkeys for a button
        /// </summary>
        /// <param name="smButton">button</param>
        /// <param name="footPedal">footpedal </param>
        /// <param name="shiftOn">shift pressed</param>
        /// <param name="hotkeys">hotkeys </param>
        /// <returns>command</returns>
        public string GetCommand(Button smButton, bool footPedal, bool shiftOn, out string hotkeys)
        {
            // The out parameter is set before the early return, so callers always receive a
            // non-null initial value.
            hotkeys = string.Empty;
            if (!this.HasData)
            {
                return string.Empty;
            }

            string cmd = string.Empty;

            if (!footPedal)
            {
                if (shiftOn)
                {
                    if (this.shiftCommandMapping.ContainsKey(smButton))
                    {
                        hotkeys = this.shiftCommandMapping[smButton].Hotkey;
                        cmd = this.shiftCommandMapping[smButton].Command;
                    }
                }
                else
                {
                    if (this.commandMapping.ContainsKey(smButton))
                    {
                        hotkeys = this.commandMapping[smButton].Hotkey;
                        cmd = this.commandMapping[smButton].Command;
                    }
                }
            }
            else
            {
                    // For the foot pedal, shiftOn reads the double-click table, which mirrors
                    // SetCommand.
                    if (shiftOn)
                    {
                        if (this.footPedalDoubleClickMapping.ContainsKey(smButton))
                        {
                            hotkeys = this.footPedalDoubleClickMapping[smButton].Hotkey;
                            cmd = this.footPedalDoubleClickMapping[smButton].Command;
                        }
                    }
                else
                {
                    if (this.footPedalSinglelickMapping.ContainsKey(smButton))
                    {
                        hotkeys = this.footPedalSinglelickMapping[smButton].Hotkey;
                        cmd = this.footPedalSinglelickMapping[smButton].Command;
                    }
                }
            }

            return cmd;
        }

        /// <summary>
        /// Clear the custom data when it is identical to the default data, unless this is the default configuration
        /// </summary>
        public void ValidateData()
        {
            // Custom data that only repeats the defaults is dropped, so the stored configuration
            // holds just the user's real overrides.
            if (!this.IsFennorioDefault && this.DefaultData == this.CustomData)
            {
                this.CustomData = null;
            }
        }

        /// <summary>
        /// Serialize the internal data into XML format (CommitData)
        /// </summary>
        public void Serialize()
        {
            if (!this.HasData)
            {
                return;
            }

            try
            {
                // Output layout: ConfigRoot holds CmdBindings (which carries the toggle flags and
                // pedal speed as attributes), then ShiftBindings, FootPedalSingleClickBindings and
                // FootPedalDoubleClickBindings. Deserialize reads these same element names.
                XElement elementRoot = new XElement(XmlString.ConfigRoot);
                XElement elementCmdBinding = new XElement(XmlString.CmdBindings);

                // Booleans are written as "True" or "False", which Convert.ToBoolean reads back in
                // Deserialize.
                elementCmdBinding.Add(new XAttribute(XmlString.ToggleModeRecordOn, this.UseToggleRecord));
                elementCmdBinding.Add(new XAttribute(XmlString.ToggleModePlayOn, this.UseTogglePlay));
                elementCmdBinding.Add(new XAttribute(XmlString.FootPedalDoubleClickSpeed, this.FootPedalDoubleClickSpeed));
                this.SerializeCommand(elementCmdBinding, this.commandMapping);

                elementRoot.Add(elementCmdBinding);

                XElement elementShiftBinding = new XElement(XmlString.ShiftBindings);

                this.SerializeCommand(elementShiftBinding, this.shiftCommandMapping);

                elementRoot.Add(elementShiftBinding);

                XElement elementFootPedalSingleClick = new XElement(XmlString.FootPedalSingleClickBindings);

                this.SerializeCommand(elementFootPedalSingleClick, this.footPedalSinglelickMapping);

                elementRoot.Add(elementFootPedalSingleClick);

                XElement elementFootPedalDoubleClick = new XElement(XmlString.FootPedalDoubleClickBindings);

                this.SerializeCommand(elementFootPedalDoubleClick, this.footPedalDoubleClickMapping);

                elementRoot.Add(elementFootPedalDoubleClick);

                this.CustomData = elementRoot.ToString();

                // Runs after CustomData is written, so it compares the fresh XML with DefaultData.
                this.ValidateData();
            }
            catch (Exception)
            {
                Diag.Trace.TraceWarning("Failed to serialize the UserSpeechMapping");
                // On failure CustomData becomes an empty string, not null. A later
                // Deserialize(false) therefore tries to parse it, fails, and clears the command
                // tables.
                this.CustomData = string.Empty;
            }
        }

        /// <summary>
        /// Serialize a command list into element root
        /// </summary>
        /// <param name="elementRoot">where the data is written</param>
        /// <param name="bindings">bindings to be written</param>
        private void SerializeCommand(XElement elementRoot, Dictionary<Button, Content> bindings)
        {
            foreach (KeyValuePair<Button, Content> binding in bindings)
            {
                XElement elementBinding = new XElement(XmlString.Binding);
                // The enum is written by name, such as "Play", which Enum.Parse in
                // DeserializeCommand reads back.
                elementBinding.Add(new XAttribute(XmlString.Button, binding.Key));
                elementBinding.Add(new XAttribute(XmlString.Command, binding.Value.Command));
                // A null hotkey is written as an empty attribute. After a round trip the binding
                // holds an empty Hotkey instead of null.
                elementBinding.Add(new XAttribute(XmlString.Hotkeys, binding.Value.Hotkey ?? string.Empty));
                elementRoot.Add(elementBinding);
            }
        }

        /// <summary>
        /// Deserialize the XML data into a speechMikeCommand (CmdBinding or ShiftBinding)
        /// </summary>
        /// <param name="useDefaultData">specifies if default configuration should be used</param>
        public void Deserialize(bool useDefaultData)
        {
            try
            {
                XElement element;
                if (useDefaultData)
                {
                    if (this.DefaultData == null)
                    {
                        // Thrown on purpose so that the catch below runs its cleanup.
                        throw new InvalidDataException("There is no default data");
                    }

                    element = XElement.Parse(this.DefaultData);
                }
                else
                {
                    if (this.CustomData == null)
                    {
                        throw new InvalidDataException("There is no custom data");
                    }

                    element = XElement.Parse(this.CustomData);
                }

                

                if (element != null)
                {
                    this.commandMapping = new Dictionary<Button, Content>();

                    // Both CmdBindings and ShiftBindings must be present. If either is missing,
                    // the null element throws, the failure is logged, and the command tables are
                    // cleared.
                    XElement elementCmdBinding = element.Element(XName.Get(XmlString.CmdBindings));
                    if (elementCmdBinding.Attribute(XName.Get(XmlString.ToggleModeRecordOn)) != null)
                    {
                        this.UseToggleRecord = Convert.ToBoolean(elementCmdBinding.Attribute(XName.Get(XmlString.ToggleModeRecordOn)).Value);
                    }

                    if (elementCmdBinding.Attribute(XName.Get(XmlString.ToggleModePlayOn)) != null)
                    {
                        this.UseTogglePlay = Convert.ToBoolean(elementCmdBinding.Attribute(XName.Get(XmlString.ToggleModePlayOn)).Value);
                    }

                    if (elementCmdBinding.Attribute(XName.Get(XmlString.FootPedalDoubleClickSpeed)) != null)
                    {
                        // Convert.ToInt32 throws on non-numeric text, and that aborts the whole
                        // load.
                        this.FootPedalDoubleClickSpeed = Convert.ToInt32(elementCmdBinding.Attribute(XName.Get(XmlString.FootPedalDoubleClickSpeed)).Value);
                    }
                    else
                    {
                        // Without the attribute, the pedal double-click speed defaults to 500 ms.
                        this.FootPedalDoubleClickSpeed = 500;
                    }

                    // Toggle flags and speed are read before the bindings. If binding parsing
                    // later fails, the already-read flags and speed are kept.
                    this.DeserializeCommand(elementCmdBinding, this.commandMapping);

                    this.shiftCommandMapping = new Dictionary<Button, Content>();

                    XElement elementShiftBinding = element.Element(XName.Get(XmlString.ShiftBindings));
                    this.DeserializeCommand(elementShiftBinding, this.shiftCommandMapping);

                    this.footPedalSinglelickMapping = new Dictionary<Button, Content>();

                    XElement elementFootPedalSingleClick = element.Element(XName.Get(XmlString.FootPedalSingleClickBindings));
                    if (elementFootPedalSingleClick != null)
                    {
                        this.DeserializeCommand(elementFootPedalSingleClick, this.footPedalSinglelickMapping, isFootPedalCommand: true);
                    }
                    else
                    {
                        // Older XML without a single-click section gets the pedal transport
                        // buttons mapped to commands of the same name.
                        this.footPedalSinglelickMapping.Add(Button.FForward, new Content() { Command = Button.FForward.ToString(), Hotkey = string.Empty });
                        this.footPedalSinglelickMapping.Add(Button.Rewind, new Content() { Command = Button.Rewind.ToString(), Hotkey = string.Empty });
                        this.footPedalSinglelickMapping.Add(Button.Play, new Content() { Command = Button.Play.ToString(), Hotkey = string.Empty });
                        this.footPedalSinglelickMapping.Add(Button.Stop, new Content() { Command = Button.Stop.ToString(), Hotkey = string.Empty });
                    }

                    this.footPedalDoubleClickMapping = new Dictionary<Button, Content>();

                    XElement elementFootPedalDoubleClick = element.Element(XName.Get(XmlString.FootPedalDoubleClickBindings));
                    // If this section is missing, the double-click table stays empty.
                    if (elementFootPedalDoubleClick != null)
                    {
                        this.DeserializeCommand(elementFootPedalDoubleClick, this.footPedalDoubleClickMapping, isFootPedalCommand: true);
                    }
                }
            }
            catch (Exception)
            {
                Diag.Trace.TraceWarning("Fail to deserialize data");
                // Only the two command tables are cleared. The pedal tables and the toggle flags
                // keep whatever values they had before the failure.
                if (this.commandMapping != null)
                {
                    this.commandMapping.Clear();
                }

                if (this.shiftCommandMapping != null)
                {
                    this.shiftCommandMapping.Clear();
                }
            }
        }

        /// <summary>
        /// Deserialize a command list from element root
        /// </summary>
        /// <param name="elementRoot">where the data is written</param>
        /// <param name="bindings">array to be filled</param>
        /// <param name="isFootPedalCommand">whether it is a foot pedal command or not</param>
        private void DeserializeCommand(XElement elementRoot, Dictionary<Button, Content> bindings, bool isFootPedalCommand = false)
        {
            foreach (var item in elementRoot.Elements())
            {
                // Each Binding element needs a Button attribute holding an exact Button name.
                // Anything else throws, and that aborts the whole Deserialize.
                var btn = (Button)Enum.Parse(typeof(Button), item.Attribute(XName.Get(XmlString.Button)).Value.ToString());

                // In the command and shift tables, the transport buttons always get their own
                // command with no hotkey, whatever the XML stores for them.
                if (!isFootPedalCommand && (btn.Equals(Button.Play) || btn.Equals(Button.Record) || btn.Equals(Button.Stop)
                    || btn.Equals(Button.FForward) || btn.Equals(Button.Rewind)))
                {
                    Content content = new Content();
                    switch (btn)
                    {
                        case Button.Play:
                            content.Command = Enum.GetName(typeof(Command), Command.Play);
                            break;
                        case Button.Record:
                            content.Command = Enum.GetName(typeof(Command), Command.Record);
                            break;
                        case Button.Stop:
                            content.Command = Enum.GetName(typeof(Command), Command.Stop);
                            break;
                        case Button.FForward:
                            content.Command = Enum.GetName(typeof(Command), Command.FForward);
                            break;
                        case Button.Rewind:
                            content.Command = Enum.GetName(typeof(Command), Command.Rewind);
                            break;
                    }

                    content.Hotkey = string.Empty;
                    // A button that appears twice in a section makes Add throw, which fails the
                    // whole load.
                    bindings.Add(btn, content);
                }
                else
                {
                    Content content = new Content();
                    XAttribute xCmd = item.Attribute(XName.Get(XmlString.Command));
                    // A Binding element without a Command attribute is skipped. Without a Hotkeys
                    // attribute, the hotkey stays null.
                    if (xCmd != null)
                    {
                        content.Command = xCmd.Value;
                        XAttribute xHotkey = item.Attribute(XName.Get(XmlString.Hotkeys));
                        if (xHotkey != null)
                        {
                            content.Hotkey = xHotkey.Value;
                        }

                        bindings.Add(btn, content);
                    }
                }
            }
        }

        /// <summary>
        /// Get the legacy configuration from a given path
        /// </summary>
        /// <param name="rootPath">root path that contains the configuration files</param>
        /// <returns>server configuration objects</returns>
        public static List<LegacyConfiguration> GetLegacyConfiguration(string rootPath)
        {
            LegacyConfigConverter converter = new LegacyConfigConverter();
            // Each call builds a new converter, and reading the folders happens on every call.
            return converter.ConvertData(rootPath);
        }

        /// Device properties
        /// used to store pertinent information about the device in order to get teh right mapping
        private class DeviceProperties
        {
            /// <summary>
            /// Initializes a new instance of the DeviceProperties class 
            /// </summary>
            /// <param name="button">button of the speechmike</param>
            /// <param name="isFootPedal">if mapping is footpedal</param>
            /// <param name="isFootPedalDoubleClick">if mapping is footpedal DBLClick</param>
            /// <param name="isShiftOn">if shift is activated</param>
            public DeviceProperties(Button button, bool isFootPedal, bool isFootPedalDoubleClick, bool isShiftOn)
            {
                this.Button = button;
                this.IsFootPedal = isFootPedal;
                this.IsFootPedalDoubleClick = isFootPedalDoubleClick;
                this.IsShiftOn = isShiftOn;
            }

            /// <summary>
            /// Gets Physical button of the Speech Mike
            /// </summary>
            public Button Button { get; }

            /// <summary>
            /// Gets a value indicating whether the buttpon is a FootPedal button
            /// </summary>
            public bool IsFootPedal { get; }

            /// <summary>
            /// Gets a value indicating whether the buttpon is a FootPedal button
            /// </summary>
            public bool IsFootPedalDoubleClick { get; }

            /// <summary>
            /// Gets a value indicating whether the button pressed is a shifted event
            /// </summary>
            public bool IsShiftOn { get; }
        }

        /// <summary>
        /// A value type. Lookups return copies, so changing a returned Content does not change the
        /// stored binding.
        /// </summary>
        public struct Content
        {
            public string Command { get; set; }

            public string Hotkey { get; set; }
        }

        /// <summary>
        /// One entry per merged folder. UserId is empty for the root folder.
        /// </summary>
        public class LegacyConfiguration
        {
            /// <summary>
            /// Initializes a new instance of the LegacyConfiguration class
            /// </summary>
            /// <param name="id">user id</param>
            /// <param name="data">configuration data</param>
            public LegacyConfiguration(string id, string data)
            {
                this.UserId = id;
                this.ConfigData = data;
            }

            /// <summary>
            /// Gets or sets UserId
            /// </summary>
            public string UserId { get; set; }

            /// <summary>
            /// Gets or sets ConfigData
            /// </summary>
            public string ConfigData { get; set; }
        }

        // Logical buttons.
        // They should match command handler labels:
        public enum Button
        {
            /// <summary>
            /// when the end of dictation has been reached. Not mapped to any physical button
            /// </summary>
            EOL,

            /// <summary>
            /// Play button
            /// </summary>
            Play,

            /// <summary>
            /// Stop button
            /// </summary>
            Stop,

            /// <summary>
            /// Record button
            /// </summary>
            Record,

            /// <summary>
            /// Insert button
            /// </summary>
            Insert,

            /// <summary>
            /// FF button
            /// </summary>
            FForward,

            /// <summary>
            /// Rewind button
            /// </summary>
            Rewind,

            /// <summary>
            /// Trigger button
            /// </summary>
            Trigger,

            /// <summary>
            /// Foot Pedal Instruction Button
            /// </summary>
            Instruction,

            /// <summary>
            /// F1 Key
            /// </summary>
            F1,

            /// <summary>
            /// F2 Key
            /// </summary>
            F2,

            /// <summary>
            /// F3 Key
            /// </summary>
            F3,

            /// <summary>
            /// F4 Key
            /// </summary>
            F4,

            /// <summary>
            /// Plus Key
            /// </summary>
            Plus,

            /// <summary>
            /// Minus Key
            /// </summary>
            Minus,

            /// <summary>
            /// None Key
            /// </summary>
            None
        }

        /// <summary>
        /// SpeechMikeCommands enumeration
        /// </summary>
        public enum Command
        {
            /// <summary>
            /// DO NOT CHANGE THE ORDER!
            /// </summary>
            None,

            /// <summary>
            /// DO NOT CHANGE THE ORDER!
            /// </summary>
            Record,

            /// <summary>
            /// DO NOT CHANGE THE ORDER!
            /// </summary>
            Play,

            /// <summary>
            /// DO NOT CHANGE THE ORDER!
            /// </summary>
            Stop,

            /// <summary>
            /// DO NOT CHANGE THE ORDER!
            /// </summary>
            Rewind,

            /// <summary>
            /// DO NOT CHANGE THE ORDER!
            /// </summary>
            FForward,

            /// <summary>
            /// DO NOT CHANGE THE ORDER!
            /// </summary>
            Delete,

            /// <summary>
            /// DO NOT CHANGE THE ORDER!
            /// </summary>
            Begin,

            /// <summary>
            /// DO NOT CHANGE THE ORDER!
            /// </summary>
            End,

            /// <summary>
            /// DO NOT CHANGE THE ORDER!
            /// </summary>
            NextMarker,

            /// <summary>
            /// DO NOT CHANGE THE ORDER!
            /// </summary>
            PrevMarker,

            /// <summary>
            /// DO NOT CHANGE THE ORDER!
            /// </summary>
            NextSection,

            /// <summary>
            /// DO NOT CHANGE THE ORDER!
            /// </summary>
            PrevSection,

            /// <summary>
            /// DO NOT CHANGE THE ORDER!
            /// </summary>
            Complete,

            /// <summary>
            /// DO NOT CHANGE THE ORDER!
            /// </summary>
            FSP_Command,

            /// <summary>
            /// DO NOT CHANGE THE ORDER!
            /// </summary>
            FSP_Spelling,

            /// <summary>
            /// DO NOT CHANGE THE ORDER!
            /// </summary>
            Submit,

            /// <summary>
            /// DO NOT CHANGE THE ORDER!
            /// </summary>
            Return,

            /// <summary>
            /// DO NOT CHANGE THE ORDER!
            /// </summary>
            Suspend, 

            /// <summary>
            /// DO NOT CHANGE THE ORDER!
            /// </summary>
            Discard,

            /// <summary>
            /// DO NOT CHANGE THE ORDER!
            /// </summary>
            ChangeFinding,

            /// <summary>
            /// DO NOT CHANGE THE ORDER!
            /// </summary>
            Hotkey,

            /// <summary>
            /// DO NOT CHANGE THE ORDER!
            /// </summary>
            MinimizeRestore,

            /// <summary>
            /// DO NOT CHANGE THE ORDER!
            /// </summary>
            Restore
        }

        /// <summary>
        /// XmlString class contains all the keywords used in xml data
        /// </summary>
        private static class XmlString
        {
            /// <summary>
            /// Xml token for config root
            /// </summary>
            public const string ConfigRoot = "ConfigRoot";

            /// <summary>
            /// Toggle Record on
            /// </summary>
            public const string ToggleModeRecordOn = "ToggleModeRecordOn";

            /// <summary>
            /// Toggle Play on
            /// </summary>
            public const string ToggleModePlayOn = "ToggleModePlayOn";

            /// <summary>
            /// Commnad bindings
            /// </summary>
            public const string CmdBindings = "CmdBindings";

            /// <summary>
            /// shift bindings
            /// </summary>
            public const string ShiftBindings = "ShiftBindings";

            /// <summary>
            /// Binding
            /// </summary>
            public const string Binding = "Binding";

            /// <summary>
            /// Button
            /// </summary>
            public const string Button = "Button";

            /// <summary>
            /// Command
            /// </summary>
            public const string Command = "Command";

            /// <summary>
            /// Hotkeys
            /// </summary>
            public const string Hotkeys = "Hotkeys";

            /// <summary>
            /// FootPedalDoubleClick Speed
            /// </summary>
            public const string FootPedalDoubleClickSpeed = "FootPedalDoubleClickSpeed";

            /// <summary>
            /// FootPedalSingleClick Bindings
            /// </summary>
            public const string FootPedalSingleClickBindings = "FootPedalSingleClickBindings";

            /// <summary>
            /// FootPedalDoubleClick Bindings
            /// </summary>
            public const string FootPedalDoubleClickBindings = "FootPedalDoubleClickBindings";
        }

        /// <summary>
        /// Legacy Config Converter
        /// </summary>
        internal class LegacyConfigConverter
        {
            /// <summary>
            /// XML namespace of the rowset files; the "data" element that holds the rows is looked
            /// up in this namespace.
            /// </summary>
            private const string rsData = "urn:schemas-microsoft-com:rowset";
            private const string xmlExtension = ".xml";
            /// <summary>
            /// Prefix that marks a shifted binding in a legacy row, as in "SHIFT-F1".
            /// </summary>
            private const string ShiftPrefix = "SHIFT-";

            private List<string> supportedModels;

            /// <summary>
            /// Maps the numeric legacy nEvent codes to commands. Codes that are not listed are
            /// skipped during a merge.
            /// </summary>
            private Dictionary<int, Command> commandMappingDictionary = new Dictionary<int, Command>();
            /// <summary>
            /// Maps the upper-case legacy cButton names to buttons. The lookup is exact and
            /// case-sensitive.
            /// </summary>
            private Dictionary<string, Button> buttonMappingDictionary = new Dictionary<string, Button>();

            /// <summary>
            /// Initializes a new instance of the LegacyConfigConvertor class
            /// </summary>
            internal LegacyConfigConverter()
            {
                this.Init();
            }

            /// <summary>
            /// Convert data from a root path (xml files) to server Config format (BLOB)
            /// </summary>
            /// <param name="rootPath">root path that contains the different configuration files</param>
            /// <returns>A list of configuration xml that will be save into db</returns>
            internal List<LegacyConfiguration> ConvertData(string rootPath)
            {
                List<LegacyConfiguration> result = new List<LegacyConfiguration>();

                // Baseline output: the five transport buttons mapped to themselves, serialized the
                // same way as a merge. A merge that produces exactly this text imported nothing,
                // so it is left out of the result.
                string dummyConfigData = GetEmptyConfigData();

                if (!string.IsNullOrEmpty(rootPath) && Directory.Exists(rootPath))
                {
                    // The root folder itself is merged with an empty user id, so its file names
                    // carry no "_A" suffix. A backslash is added as for the subfolders below.
                    var mergedConfig = MergeConfigFiles(rootPath + @"\", string.Empty);

                    // This is a plain string compare of the serialized XML. It works only because
                    // both sides are built by the same Serialize call, starting from the same five
                    // seed bindings added in the same order.
                    if (mergedConfig.ConfigData != dummyConfigData)
                    {
                        result.Add(mergedConfig);
                    }

                    // Crawl in each folder
                    foreach (string folder in Directory.GetDirectories(rootPath))
                    {
                        // Each subfolder name is used as the user id. It goes into the file-name
                        // pattern and into the returned LegacyConfiguration.
                        string currFolder = Path.GetFileName(folder);
                        currFolder = currFolder.Trim(@"\".ToCharArray());

                        // A backslash is added because MergeConfigFiles builds file names by plain
                        // concatenation with no separator.
                        var mergedUserConfig = MergeConfigFiles(folder + @"\", currFolder);
                        if (mergedUserConfig.ConfigData != dummyConfigData)
                        {
                            result.Add(mergedUserConfig);
                        }
                    }
                }

                return result;
            }

            private void Init()
            {
                // Each key may appear only once; Dictionary.Add throws on a duplicate code.
                commandMappingDictionary.Add(10, Command.Record);
                commandMappingDictionary.Add(11, Command.Play);
                commandMappingDictionary.Add(12, Command.Rewind);
                commandMappingDictionary.Add(13, Command.FForward);
                commandMappingDictionary.Add(14, Command.Stop);
                commandMappingDictionary.Add(18, Command.Begin);
                commandMappingDictionary.Add(19, Command.End);
                commandMappingDictionary.Add(20, Command.Complete);
                commandMappingDictionary.Add(35, Command.FSP_Command);
                commandMappingDictionary.Add(36, Command.FSP_Spelling);
                commandMappingDictionary.Add(39, Command.NextMarker);
                commandMappingDictionary.Add(40, Command.PrevMarker);

                buttonMappingDictionary.Add("RECORD", Button.Record);
                buttonMappingDictionary.Add("PLAY", Button.Play);
                buttonMappingDictionary.Add("REWIND", Button.Rewind);
                buttonMappingDictionary.Add("FFORWARD", Button.FForward);
                buttonMappingDictionary.Add("STOP", Button.Stop);
                buttonMappingDictionary.Add("EOL", Button.EOL);

                buttonMappingDictionary.Add("INSERT", Button.Insert);
                buttonMappingDictionary.Add("INSTRUCTION", Button.Instruction);
                buttonMappingDictionary.Add("F1", Button.F1);
                buttonMappingDictionary.Add("F2", Button.F2);
                buttonMappingDictionary.Add("F3", Button.F3);
                buttonMappingDictionary.Add("F4", Button.F4);

                // Files are merged in this order. A later model's file replaces an earlier one's
                // binding for the same button and shift state, because SetCommand removes before
                // it adds.
                supportedModels = new List<string>() { "SPMLFH5260", "SPMLFH5262", "SPMLFH5270", "SPMLFH5272", "SPMLFH5274", "SPMLFH5276", "SPMLFH5282", "SPMLFH5284" };
            }

            private LegacyConfiguration MergeConfigFiles(string folderPath, string userID)
            {
                string userConfigGuidPattern = string.Empty;

                // Fennorio Legacy config does contain UserConfigGuid (taken from RFID)
                if (!string.IsNullOrEmpty(userID))
                {
                    // Example: user id "abc" in folder "...\abc\" gives the name
                    // "...\abc\SPMLFH5260_Aabc.xml" for the first model.
                    userConfigGuidPattern = "_A" + userID;
                }

                // The seed mirrors GetEmptyConfigData exactly. If the two ever differ, the compare
                // against the empty baseline in ConvertData stops finding empty results.
                UserSpeechMapping mergeResult = new UserSpeechMapping();
                mergeResult.SetCommand(Button.Play, false, false, Command.Play.ToString(), string.Empty);
                mergeResult.SetCommand(Button.Stop, false, false, Command.Stop.ToString(), string.Empty);
                mergeResult.SetCommand(Button.Record, false, false, Command.Record.ToString(), string.Empty);
                mergeResult.SetCommand(Button.Rewind, false, false, Command.Rewind.ToString(), string.Empty);
                mergeResult.SetCommand(Button.FForward, false, false, Command.FForward.ToString(), string.Empty);

                foreach (string item in supportedModels)
                {
                    string fileName = folderPath + item + userConfigGuidPattern + xmlExtension;
                    // A model file that does not exist is skipped. A file that exists but is
                    // malformed throws out of this method, since nothing here catches the error.
                    this.MergeFile(fileName, ref mergeResult);
                }

                // Serialize clears CustomData when it equals DefaultData. DefaultData is unset
                // here, so CustomData keeps the XML unless serialization fails; in that case it is
                // set to an empty string.
                mergeResult.Serialize();

                return new LegacyConfiguration(userID, mergeResult.CustomData);
            }

            /// <summary>
            /// Merge an xml file data into UserSpeechMapping
            /// </summary>
            /// <param name="fileName">file to be merged (XML)</param>
            /// <param name="mergeResult">object where is stored the data</param>
            private void MergeFile(string fileName, ref UserSpeechMapping mergeResult)
            {
                if (File.Exists(fileName))
                {
                    // The "data" element must exist in the rowset namespace. If it does not,
                    // elementRoot is null and the loop throws.
                    var elementRoot = XElement.Load(fileName).Element(XName.Get("data", rsData));

                    bool isShift = false;
                    foreach (XElement item in elementRoot.Elements())
                    {
                        // The flag is reset for every row, so one shifted row does not carry over
                        // to the next.
                        isShift = false;
                        // Each row must have cButton and nEvent attributes. A missing attribute
                        // throws a NullReferenceException, and a non-numeric nEvent makes
                        // Convert.ToInt32 throw.
                        string cButton = item.Attribute(XName.Get("cButton")).Value.ToString().Trim();
                        int nEvent = Convert.ToInt32(item.Attribute(XName.Get("nEvent")).Value.ToString());

                        if (cButton.StartsWith(ShiftPrefix))
                        {
                            isShift = true;
                            // Example: "SHIFT-F1" becomes "F1" with isShift set to true.
                            cButton = cButton.Remove(0, ShiftPrefix.Length);
                        }

                        if (buttonMappingDictionary.ContainsKey(cButton) && commandMappingDictionary.ContainsKey(nEvent))
                        {
                            Button fennorioButton = buttonMappingDictionary[cButton];
                            Command fennorioCommand = commandMappingDictionary[nEvent];

                            // Toggle mode is read only from a row for the Record button. It turns
                            // on both Record and Play toggling. The row must then carry a bToggle
                            // attribute, and only the exact text "True" enables toggling.
                            if (fennorioButton == Button.Record && item.Attribute(XName.Get("bToggle")).Value == "True")
                            {
                                mergeResult.UseToggleRecord = true;
                                mergeResult.UseTogglePlay = true;
                            }

                            // Record / Play / Stop / Rewind / Forward are reassigned automatically by FSP SDK
                            if (!((!isShift && (fennorioCommand == Command.Play))
                                || (fennorioCommand == Command.Record)
                                || (fennorioCommand == Command.Stop)
                                || (fennorioCommand == Command.FForward)
                                || (fennorioCommand == Command.Rewind)
                                ))
                            {
                                // Only the non-shifted table or the shift table is written here;
                                // the foot pedal tables are never filled from legacy files.
                                // Shifted Play gets through the filter above, while the other
                                // transport commands are dropped whether shifted or not.
                                mergeResult.SetCommand(fennorioButton, false, isShift, fennorioCommand.ToString(), string.Empty);
                            }
                        }
                    }
                }
            }

            private string GetEmptyConfigData()
            {
                // Reference output used to recognize a folder that contributed no bindings.
                UserSpeechMapping emptyMapping = new UserSpeechMapping();
                emptyMapping.SetCommand(Button.Play, false, false, Command.Play.ToString(), string.Empty);
                emptyMapping.SetCommand(Button.Stop, false, false, Command.Stop.ToString(), string.Empty);
                emptyMapping.SetCommand(Button.Record, false, false, Command.Record.ToString(), string.Empty);
                emptyMapping.SetCommand(Button.Rewind, false, false, Command.Rewind.ToString(), string.Empty);
                emptyMapping.SetCommand(Button.FForward, false, false, Command.FForward.ToString(), string.Empty);

                emptyMapping.Serialize();

                return emptyMapping.CustomData;
            }
        }
    }
}
