/*
 * Defines the enums shared across the domain: sub-grammar choice, recognition mode, job type, word
 * case and the voice command set. The first four take default numbering from zero, so their
 * default values are Default, Unknown, Normal and LowerCase respectively. VoiceCommand instead
 * sets every value by hand, and its numbers group related commands into ranges that do not follow
 * declaration order. A new member therefore needs a number not already used, and its position in
 * the list does not matter.
 */
namespace Fennorio.CommonComponents.CommonDomain
{
    public enum SubGrammarEnum
    {
        Default,
        Numbers,
        Spelling
    }

    public enum RecognitionModeEnum
    {
        Unknown,
        Foreground,
        Background
    }

    public enum JobTypeEnum
    {
        Normal,
        RapidReport,
        MemberReport
    }

    public enum WordCaseEnum
    {
        LowerCase,
        UpperCase,
        CamelCase
    }

    /// <summary>
    /// Every member of VoiceCommand has an explicit value and each value is distinct, so converting
    /// an int to VoiceCommand relies on these exact numbers, and changing one alters what that int
    /// means. Some members sit apart from their numeric neighbours, such as CloseForm at 1265 and
    /// AddToGrammar at 1305.
    /// </summary>
    public enum VoiceCommand
    {
        GoToSection               = 100,
        GoToNextSection           = 200,
        GoToPreviousSection       = 300,
        GoToNextForm              = 650,
        GoToPreviousForm          = 660,
        CloseForm                 = 1265,
        GoToGroup                 = 670,
        GoToMarker                = 680,
        GoToNextMarker            = 400,
        GoToPreviousMarker        = 500,
        /// <summary>
        /// Row navigation and editing occupy 1900 to 1905, set apart from the other navigation
        /// commands.
        /// </summary>
        GoToNextRow               = 1900,
        GoToPreviousRow           = 1901,
        GoToFirstRow              = 1902,
        GoToLastRow               = 1903,
        InsertRow                 = 1904,
        DeleteRow                 = 1905,
        InsertAutotext            = 600,
        ExecuteAutocommand        = 610,
        ShowAlternatives          = 700,
        ShowActiveCommands        = 701,
        HideAlternatives          = 800,
        HideActiveCommands        = 801,
        /// <summary>
        /// The ten alternative choices are numbered 900 plus their ordinal, so
        /// SelectThirdAlternative is 903 and SelectTenthAlternative is 910; the correction and
        /// spelling mode switches continue the run from 911.
        /// </summary>
        SelectFirstAlternative    = 901,
        SelectSecondAlternative   = 902,
        SelectThirdAlternative    = 903,
        SelectFourthAlternative   = 904,
        SelectFifthAlternative    = 905,
        SelectSixthAlternative    = 906,
        SelectSeventhAlternative  = 907,
        SelectEigthAlternative    = 908,
        SelectNinthAlternative    = 909,
        SelectTenthAlternative    = 910,
        ExitCorrectionMode        = 911,
        EnterCorrectionMode       = 912,
        EnterSpellingMode         = 913,
        ExitSpellingMode          = 914,              
        ScratchThat               = 1000,
        UndoScratchThat           = 1100,
        SelectText                = 1201, // used to select a phrase of text.
        SelectNextText            = 1202,
        SelectPreviousText        = 1203,
        Complete                  = 1300,
        Yes                       = 1400,
        No                        = 1500,
        InsertProblemList         = 1700,
        NewParagraph              = 1800,

        /// <summary>
        /// Selection commands come in blocks of four, ordered character, word, line, paragraph:
        /// next starts at 1204, previous at 1208 and current at 1212, so each Previous value is its
        /// Next value plus four.
        /// </summary>
        SelectNextCharacter            = 1204,
        SelectNextWord                 = 1205,
        SelectNextLine                 = 1206,
        SelectNextParagraph            = 1207,
        SelectPreviousCharacter        = 1208,
        SelectPreviousWord             = 1209,
        SelectPreviousLine             = 1210,
        SelectPreviousParagraph        = 1211,
        SelectCurrentCharacter         = 1212,
        SelectCurrentWord              = 1213,
        SelectCurrentLine              = 1214,
        SelectCurrentParagraph         = 1215,
        SelectWord                     = 1216,
        /// <summary>
        /// Each MoveTo command is its matching Select command plus 24; for example, SelectNextWord
        /// at 1205 becomes MoveToNextWord at 1229.
        /// </summary>
        MoveToNextCharacter            = 1228,
        MoveToNextWord                 = 1229,
        MoveToNextLine                 = 1230,
        MoveToNextParagraph            = 1231,
        MoveToPreviousCharacter        = 1232,
        MoveToPreviousWord             = 1233,
        MoveToPreviousLine             = 1234,
        MoveToPreviousParagraph        = 1235,
        SelectEverything               = 1236,
        BulletIt                       = 1237,
        BoldIt                         = 1238,
        ItalicizeIt                    = 1239,
        UnderlineIt                    = 1240,
        CapitalizeIt                   = 1241,
        UppercaseIt                    = 1242,
        LowercaseIt                    = 1243,
        LeftAlignIt                    = 1244,
        RightAlignIt                   = 1245,
        CenterIt                       = 1246,
        DeleteIt                       = 1247,
        UndoThat                       = 1248,
        RedoThat                       = 1249,
        CopyIt                         = 1250,
        CutIt                          = 1251,
        PasteIt                        = 1252,
        MoveToEnd                      = 1253,
        MoveToBeginning                = 1254,
        Discard                        = 1255,
        Suspend                        = 1256,
        Submit                         = 1257,
        Return                         = 1258,
        ChangeFinding                  = 1259,
        MoveToEndOfCurrentParagraph    = 1260,
        MoveToStartOfCurrentParagraph  = 1261,
        SubscriptIt                    = 1262,
        SuperscriptIt                  = 1263,
        StrikethroughIt                = 1264,
        /// <summary>
        /// MinimizeRestore resumes at 1266 because CloseForm already holds 1265.
        /// </summary>
        MinimizeRestore                = 1266,
        ReplaceWith                    = 1267,
        CorrectThat                    = 1268,
        Restore                        = 1269,
        ReplaceAlwaysWith              = 1270,
        ReplaceAlways                  = 1271,
        SelectNumber                   = 1272,
        AddToAlternative               = 1273,
        AddToGrammar                   = 1305,
        Problem                        = 1274,
        History                        = 1275,
        Examination                    = 1276,
        Family_History                 = 1277,
        Social                         = 1278,
        Comment                        = 1279,
        Medication                     = 1280,
        Follow_Up                      = 1281,
        Procedure                      = 1282,
        /// <summary>
        /// From Problem through Medication, each Enter_ command is its plain counterpart plus nine,
        /// for example History 1275 and Enter_History 1284. Procedure 1282 maps to Enter_Procedure
        /// 1290 and Follow_Up 1281 maps to Enter_Follow_Up 1291, so no single offset covers the
        /// whole set.
        /// </summary>
        Enter_Problem                  = 1283,
        Enter_History                  = 1284,
        Enter_Examination              = 1285,
        Enter_Family_History           = 1286,
        Enter_Social                   = 1287,
        Enter_Comment                  = 1288,
        Enter_Medication               = 1289,
        Enter_Procedure                = 1290,
        Enter_Follow_Up                = 1291,
        SpellingDeleteAll              = 1292,
        SpellingInsert                 = 1293,
        SpellingDelete                 = 1294,
        SpellingCommit                 = 1295,
        ShowMore                       = 1296,
        ShowLess                       = 1297,
        CheckThat                      = 1298,
        UncheckThat                    = 1299,
        /// <summary>
        /// Numbering continues from 1301 because Complete already holds 1300.
        /// </summary>
        StopRecording                  = 1301,
        SpellCheck                     = 1302,
        NextCorrection                 = 1303, // used to navigate correction spans
        InsertName                     = 1304, // used to insert patient name & swap names
    }
}
