/*
 * Defines the protobuf-net message classes shared with the game logic server. PlayerPackage
 * bundles a PlayerData, a WorldItems list and a Collections list. GameMsg wraps a status, a kind,
 * optional error text and a Data byte array, which CommonUtils decodes as a PlayerPackage. Each
 * property's ProtoMember tag alone identifies the field on the wire, so a tag must never be
 * renumbered or reused while stored data or the server still use it. Optional fields equal to
 * their DefaultValue are left out of the output, and fields absent from the input keep their
 * initial values. Each class keeps unrecognized fields in an extension object, so a decode and
 * re-encode round trip keeps them.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace gameProtobuf
{
    /// <summary>
    /// One entry of Collections.List. All seven fields are optional and are omitted while they hold
    /// 0, false or "", so a fresh instance encodes to zero bytes.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Collection")]
    public class Collection : global::ProtoBuf.IExtensible
    {
        private ulong _Type;



        /// <summary>
        /// Written as a varint under tag 1; if tag 1 is missing on read, the value stays 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        private ulong _Ammount;


        /// <summary>
        /// Encoded as key byte 0x10 (tag 2, varint) followed by the value in 7-bit groups, low
        /// group first. So 300 becomes 0x10 0xAC 0x02, and 0 writes nothing because it equals the
        /// default.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"Ammount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong Ammount
        {
            get { return _Ammount; }
            set { _Ammount = value; }
        }
        private ulong _Total;


        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"Total", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong Total
        {
            get { return _Total; }
            set { _Total = value; }
        }
        /// <summary>
        /// Starts as "" to match DefaultValue(""), so a string that was never set is not written. A
        /// null value is also skipped.
        /// </summary>
        private string _Flag = "";


        /// <summary>
        /// Length-delimited: key 0x22 (tag 4, wire type 2), then the byte count, then the UTF-8
        /// bytes. So "ab" becomes 0x22 0x02 0x61 0x62.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"Flag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Flag
        {
            get { return _Flag; }
            set { _Flag = value; }
        }
        private string _Dialog = "";


        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"Dialog", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Dialog
        {
            get { return _Dialog; }
            set { _Dialog = value; }
        }
        private bool _Enabled;


        /// <summary>
        /// Only true is written, as 0x30 0x01. False equals the default and is skipped, so a reader
        /// can't tell an explicit false from a missing field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"Enabled", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool Enabled
        {
            get { return _Enabled; }
            set { _Enabled = value; }
        }
        private string _Level = "";


        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"Level", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Level
        {
            get { return _Level; }
            set { _Level = value; }
        }
        /// <summary>
        /// Holds fields whose tags this class doesn't declare. GetExtensionObject hands it to
        /// protobuf-net, which fills it on read and writes it back on write, creating it on first
        /// use when createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// A dialog prompt with its list of choices and the answer, nested in WorldItem under tag 11.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Question")]
    public class Question : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Created up front and exposed through a get-only property. Decoding therefore adds
        /// elements to this list, and callers fill it with Add rather than by assigning a new list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<string> _Choices = new global::System.Collections.Generic.List<string>();

        private string _Dialog = "";


        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"Dialog", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Dialog
        {
            get { return _Dialog; }
            set { _Dialog = value; }
        }
        /// <summary>
        /// Declared between the Dialog and Choices members, but its position on the wire comes only
        /// from tag 3; the order of declarations in source doesn't affect the encoding.
        /// </summary>
        private string _Answer = "";

        /// <summary>
        /// Repeated field: each string gets its own tag-2 entry in list order, and an empty list
        /// writes nothing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"Choices", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<string> Choices { get { return _Choices; } }


        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"Answer", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Answer
        {
            get { return _Answer; }
            set { _Answer = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// A string key/value pair. WorldItem.Dialog holds a list of these, and nothing here merges
    /// duplicates, so repeated keys stay separate entries.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"DialogMap")]
    public class DialogMap : global::ProtoBuf.IExtensible
    {
        private string _Key = "";


        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"Key", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Key
        {
            get { return _Key; }
            set { _Key = value; }
        }
        private string _Value = "";


        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"Value", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Value
        {
            get { return _Value; }
            set { _Value = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// One world object in WorldItems.List, holding its kind, enabled state, name, flag, optional
    /// Transform, target name, dialog pairs, a malicious flag and an optional Question.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"WorldItem")]
    public class WorldItem : global::ProtoBuf.IExtensible
    {
        private ulong _Type;


        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        private bool _Enabled;


        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"Enabled", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool Enabled
        {
            get { return _Enabled; }
            set { _Enabled = value; }
        }
        private string _Name = "";


        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        private bool _IsCollection;


        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"IsCollection", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool IsCollection
        {
            get { return _IsCollection; }
            set { _IsCollection = value; }
        }
        private string _Flag = "";


        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"Flag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Flag
        {
            get { return _Flag; }
            set { _Flag = value; }
        }
        /// <summary>
        /// This is gameProtobuf.Transform, not UnityEngine.Transform. Files that import both
        /// namespaces, as CommonUtils does, must qualify the name wherever they use it.
        /// </summary>
        private Transform _Transform;


        /// <summary>
        /// A nested message: null is the default and writes nothing. When set, it is written
        /// length-delimited under tag 6 and decoded into a new Transform on read.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"Transform", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Transform Transform
        {
            get { return _Transform; }
            set { _Transform = value; }
        }
        private string _TargetName = "";


        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"TargetName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string TargetName
        {
            get { return _TargetName; }
            set { _TargetName = value; }
        }
        private bool _HasCoords;


        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"HasCoords", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool HasCoords
        {
            get { return _HasCoords; }
            set { _HasCoords = value; }
        }
        /// <summary>
        /// Filled in place like every list here; a decoded message appends one DialogMap for each
        /// tag-9 entry.
        /// </summary>
        private readonly global::System.Collections.Generic.List<DialogMap> _Dialog = new global::System.Collections.Generic.List<DialogMap>();

        private bool _IsMalicious;
        private Question _Question;

        /// <summary>
        /// Each pair is written as its own length-delimited tag-9 entry, so a list of three pairs
        /// yields three entries.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, Name = @"Dialog", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<DialogMap> Dialog { get { return _Dialog; } }


        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"IsMalicious", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool IsMalicious
        {
            get { return _IsMalicious; }
            set { _IsMalicious = value; }
        }

        /// <summary>
        /// Null means no question and nothing is written; decoding creates a Question only when tag
        /// 11 is present.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"Question", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Question Question
        {
            get { return _Question; }
            set { _Question = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Position record used by WorldItem and PlayerData: a list of doubles plus the current and
    /// previous scene names.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Transform")]
    public class Transform : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// No length is enforced: a reader gets as many values as were written, possibly none.
        /// </summary>
        private readonly global::System.Collections.Generic.List<double> _Position = new global::System.Collections.Generic.List<double>();


        private string _CurrentScene = "";
        [global::ProtoBuf.ProtoMember(1, Name = @"Position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<double> Position { get { return _Position; } }


        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"CurrentScene", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string CurrentScene
        {
            get { return _CurrentScene; }
            set { _CurrentScene = value; }
        }
        private string _PreviousScene = "";


        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"PreviousScene", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string PreviousScene
        {
            get { return _PreviousScene; }
            set { _PreviousScene = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// The player's own record. CheckPlayer, NewGame and LoadGame send it on its own, and SaveGame
    /// sends it nested inside a PlayerPackage.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PlayerData")]
    public class PlayerData : global::ProtoBuf.IExtensible
    {
        private readonly global::System.Collections.Generic.List<string> _Flags = new global::System.Collections.Generic.List<string>();

        /// <summary>
        /// Has no initializer, unlike the other strings, so Id starts as null.
        /// </summary>
        private string _Id;
        private readonly global::System.Collections.Generic.List<ulong> _Inventory = new global::System.Collections.Generic.List<ulong>();
        private readonly global::System.Collections.Generic.List<string> _PasswordManager = new global::System.Collections.Generic.List<string>();

        /// <summary>
        /// IsRequired means the writer always emits Id rather than skipping it as a default; it is
        /// the only non-list field here without a DefaultValue.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        private string _Name = "";


        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        private ulong _Timestamp;


        /// <summary>
        /// Written as a varint under tag 3; 0 is omitted like every other unset ulong here.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"Timestamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong Timestamp
        {
            get { return _Timestamp; }
            set { _Timestamp = value; }
        }
        private ulong _Seed;


        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"Seed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong Seed
        {
            get { return _Seed; }
            set { _Seed = value; }
        }
        private Transform _Transform;


        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"Transform", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Transform Transform
        {
            get { return _Transform; }
            set { _Transform = value; }
        }
        [global::ProtoBuf.ProtoMember(6, Name = @"Flags", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<string> Flags { get { return _Flags; } }

        /// <summary>
        /// IsPacked is not set, so each entry gets its own tag-7 key: three items cost three key
        /// bytes plus their varints.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, Name = @"Inventory", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<ulong> Inventory { get { return _Inventory; } }

        /// <summary>
        /// A plain repeated string field under tag 8, written in list order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, Name = @"PasswordManager", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<string> PasswordManager { get { return _PasswordManager; } }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Wraps a single repeated WorldItem field so that the whole list can sit in PlayerPackage as
    /// one required member.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"WorldItems")]
    public class WorldItems : global::ProtoBuf.IExtensible
    {
        private readonly global::System.Collections.Generic.List<WorldItem> _List = new global::System.Collections.Generic.List<WorldItem>();

        [global::ProtoBuf.ProtoMember(1, Name = @"List", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<WorldItem> List { get { return _List; } }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// The same wrapper shape for Collection entries, referenced by PlayerPackage under tag 3.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Collections")]
    public class Collections : global::ProtoBuf.IExtensible
    {
        private readonly global::System.Collections.Generic.List<Collection> _List = new global::System.Collections.Generic.List<Collection>();

        [global::ProtoBuf.ProtoMember(1, Name = @"List", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Collection> List { get { return _List; } }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// The full saved game. All three members are required, so each is always written, and
    /// CommonUtils reads PlayerData.Name right after decoding a package.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PlayerPackage")]
    public class PlayerPackage : global::ProtoBuf.IExtensible
    {
        private PlayerData _PlayerData;



        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"PlayerData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public PlayerData PlayerData
        {
            get { return _PlayerData; }
            set { _PlayerData = value; }
        }
        private WorldItems _WorldItems;


        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"WorldItems", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public WorldItems WorldItems
        {
            get { return _WorldItems; }
            set { _WorldItems = value; }
        }
        private Collections _Collections;


        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"Collections", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Collections Collections
        {
            get { return _Collections; }
            set { _Collections = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Envelope for every exchange with the server. Status and Type are always written, Err carries
    /// optional text, and Data holds another message already serialized to bytes.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"GameMsg")]
    public class GameMsg : global::ProtoBuf.IExtensible
    {
        private GameStatus _Status;


        private GameMsg.GameType _Type;
        private string _Err = "";
        private byte[] _Data;

        /// <summary>
        /// Written as the enum's integer in varint form. Because the field is required, it is
        /// emitted even when that integer is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public GameStatus Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public GameMsg.GameType Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        /// <summary>
        /// The wire uses the explicit Value numbers, not the order of declaration; SaveGame sends
        /// PACKAGE, which is 4.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"GameType")]
        public enum GameType
        {

            [global::ProtoBuf.ProtoEnum(Name = @"NONE", Value = 0)]
            NONE = 0,
            [global::ProtoBuf.ProtoEnum(Name = @"PLAYER", Value = 1)]
            PLAYER = 1,
            [global::ProtoBuf.ProtoEnum(Name = @"WORLD", Value = 2)]
            WORLD = 2,
            [global::ProtoBuf.ProtoEnum(Name = @"COLLECTION", Value = 3)]
            COLLECTION = 3,

            [global::ProtoBuf.ProtoEnum(Name = @"PACKAGE", Value = 4)]
            PACKAGE = 4,
        }

        /// <summary>
        /// Empty text is the default and is not written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"Err", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Err
        {
            get { return _Err; }
            set { _Err = value; }
        }


        /// <summary>
        /// Opaque bytes written length-delimited without inspection. The receiver chooses the type
        /// to decode them as, and null writes nothing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"Data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public byte[] Data
        {
            get { return _Data; }
            set { _Data = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// The outcome the server writes into GameMsg.Status; FAIL is 0, so a reply that never set it
    /// counts as a refusal.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"GameStatus")]
    public enum GameStatus
    {

        [global::ProtoBuf.ProtoEnum(Name = @"FAIL", Value = 0)]
        FAIL = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"SUCCESS", Value = 1)]
        SUCCESS = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"EXISTS", Value = 2)]
        EXISTS = 2,
    }

    /// <summary>
    /// The kinds held in WorldItem.Type, Collection.Type and the inventory; GameItemType carries a
    /// "password" dialog entry.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"ItemType")]
    public enum ItemType
    {

        [global::ProtoBuf.ProtoEnum(Name = @"UsbSpeed", Value = 1)]
        UsbSpeed = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"CaptureACloud", Value = 2)]
        CaptureACloud = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"Wifi", Value = 3)]
        Wifi = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"GameItemType", Value = 4)]
        GameItemType = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"Badge", Value = 16)]
        Badge = 16,
        [global::ProtoBuf.ProtoEnum(Name = @"Phone", Value = 17)]
        Phone = 17,
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
