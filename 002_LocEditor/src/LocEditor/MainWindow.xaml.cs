/*
 * Edits one translation of a game's localized strings in a three-column grid. Column 0 holds
 * string IDs, read by reflection from an enum in a DLL in the working directory. Column 1 is a
 * read-only base language loaded from a compressed binary table, and column 2 is the editable
 * target language. All three columns share one DataTable whose rows are matched to base tables,
 * imports and published output by position, while saved projects pair each non-empty value with
 * its ID. Saving, import and publishing first check that the third column exists. Projects are
 * written with one Json.NET serializer and read with another that ignores embedded type names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Linq;
using Microsoft.Win32;
using ParisEditor.Editor.Windows;
using System.Windows;
using System.Data;
using Ionic.Zlib;
using System.Net;
using System.Threading;
using Syriren.Engine.Steam;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace LocEditor
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Backing table for the grid: column 0 holds IDs, column 1 the base language and column 2
        /// the target language, and the methods below index columns by these positions.
        /// </summary>
        private DataTable m_stringData;
        /// <summary>
        /// ID names from the LocID enum without Count and None; their order sets the row order.
        /// </summary>
        private List<string> m_ids;
        /// <summary>
        /// Starting folder for the file dialogs; only SaveAsLang changes it, so it stays empty
        /// until a Save As.
        /// </summary>
        private string m_currentPath = "";
        /// <summary>
        /// Path of the current project file; empty means unsaved, which sends SaveLang on to
        /// SaveAsLang.
        /// </summary>
        private string m_filename = "";
        /// <summary>
        /// Project being edited; SaveProject rewrites its Name, IDs and Values from the grid before
        /// each write.
        /// </summary>
        private LangProjectSettings m_projSettings = new LangProjectSettings();

        /// <summary>
        /// Relative path, resolved against the working directory; holds one .zpbn base table per
        /// language.
        /// </summary>
        private static string BASE_LOC_PATH = @"Content\Global\Loc\";

        /// <summary>
        /// Writer serializer; the constructor replaces it with one that writes type names and
        /// indents output.
        /// </summary>
        private static JsonSerializer mSerializer = new JsonSerializer();

        /// <summary>
        /// Reader serializer; the constructor replaces it as well.
        /// </summary>
        private static JsonSerializer mReaderSerializer = new JsonSerializer();

        /// <summary>
        /// Before any window is constructed this returns a default JsonSerializer, and afterwards
        /// the configured writer.
        /// </summary>
        public static JsonSerializer Serializer
        {
            get
            {
                return mSerializer;
            }
        }

        //=============================================================================

        public MainWindow()
        {
            //instantiate the serializer json with string enum conversions
            JsonSerializerSettings settings = new JsonSerializerSettings()
            {
                TypeNameHandling = TypeNameHandling.All,
            };

            // TypeNameHandling.All makes every written object carry a $type entry.
            mSerializer = JsonSerializer.Create(settings);
            mSerializer.Formatting = Formatting.Indented;
            
            // Enums are written as their names rather than numbers, with the names kept as
            // declared.
            mSerializer.Converters.Add(new StringEnumConverter()
            {
                CamelCaseText = false,
            });

            //files are read into the expected type, without type names from the content
            mReaderSerializer = JsonSerializer.Create(new JsonSerializerSettings()
            {
                TypeNameHandling = TypeNameHandling.None,
            });

            // Lets the reader accept enum names as the writer produces them.
            mReaderSerializer.Converters.Add(new StringEnumConverter()
            {
                CamelCaseText = false,
            });
      
            InitializeComponent();

            // Binds the publish menu item to the window itself.
            m_publishItem.DataContext = this;

            // Hooked before the list is filled, so setting SelectedIndex below loads a base
            // language.
            m_baseLanguages.SelectionChanged += OpenBaseLanguage;

            ListBaseLanguages();
            // FindIds creates the table and its ID column, which OpenBaseLanguage relies on when
            // it counts columns, so it must run before the selection below.
            FindIds();
            // Raises SelectionChanged, which loads the first listed base language into column 1.
            m_baseLanguages.SelectedIndex = 0;
        }

        //=============================================================================

        bool IsReadyToPublish
        { get { return m_stringData.Columns.Count == 3; } }

        //=============================================================================

        private void OpenBaseLanguage(object sender, SelectionChangedEventArgs e)
        {
            // The list holds file names without extension, so .zpbn is added back here.
            string path = BASE_LOC_PATH + m_baseLanguages.SelectedValue.ToString() + ".zpbn";

            if (File.Exists(path))
            {
                // Base tables are raw deflate streams; Read disposes this stream together with its
                // BinaryReader.
                Stream stream = new DeflateStream(File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read), CompressionMode.Decompress);
                List<string> strTable = Read(stream);

                string lang = m_baseLanguages.SelectedValue.ToString();

                // A single column means only IDs exist, so the base language becomes column 1
                // through AddColumn, read-only and wrapped.
                if (m_stringData.Columns.Count == 1) // no colums => create it
                {
                    AddColumn(lang, 400, true, true, strTable);
                }
                else // there's a column
                {
                    // Switching languages reuses column 1: the header, the DataTable column name
                    // and the binding path must change together, because the binding finds values
                    // by column name.
                    dataGrid.Columns[1].Header = lang;
                    m_stringData.Columns[1].ColumnName = lang;
                    ((DataGridTextColumn)dataGrid.Columns[1]).Binding = new Binding(lang);

                    // Strings pair with rows by index: with 10 strings and 8 rows only the first 8
                    // are written, and rows beyond a shorter table keep the previous language's
                    // text.
                    for (int i = 0; i < strTable.Count && i < m_stringData.Rows.Count; i++)
                    {
                        m_stringData.Rows[i][1] = strTable[i];
                    }
                }
            }
        }

        //=============================================================================

        private List<string> Read(Stream str)
        {
            List<string> result = new List<string>();

            using (BinaryReader reader = new BinaryReader(str))
            {
                // The table's first string is read and discarded.
                reader.ReadString();

                // Count of the strings that follow, each length-prefixed as BinaryReader reads
                // them.
                int size = reader.ReadInt32();

                for(int i = 0; i < size; i++)
                {
                    result.Add(reader.ReadString());
                }
            }

            return result;
        }

        //=============================================================================

        //Quick helper function to create an instance of the Json Object from a stream
        private bool Deserialize(out Object obj, Stream stream)
        {
            // Deserializes as object, which yields Json.NET's untyped token values.
            return Deserialize(out obj, stream, typeof(Object));
        }

        private bool Deserialize(out Object obj, Stream stream, Type type)
        {
            // The readers are not closed here; callers close the stream themselves.
            StreamReader stringReader = new StreamReader(stream);
            JsonReader jsonReader = new JsonTextReader(stringReader);
            try
            {
                // Uses the reader serializer, so $type entries in the file do not choose the
                // created type.
                obj = mReaderSerializer.Deserialize(jsonReader, type);
            }
            catch (JsonSerializationException e)
            {
                // Only JsonSerializationException is caught here; other exceptions,
                // JsonReaderException among them, reach the caller.
                Console.WriteLine("Exception occurred while parsing json content : {0}\n", e.Message);
                obj = null;
            }
            // Returns false when parsing fails or the JSON is null; ImportToLanguage ignores the
            // result and casts anyway.
            return (obj != null);
        }

        //=============================================================================

#pragma warning disable 0219

        private void AddColumn(string l_columnName, int l_iWidth, bool l_bWrap, bool l_bReadOnly, List<string> l_fill)
        {
            // The DataTable column name doubles as the binding path set below.
            m_stringData.Columns.Add(l_columnName, typeof(string));

            DataGridTextColumn dataColumn = new DataGridTextColumn();
            dataColumn.Header = l_columnName;
            dataColumn.Binding = new Binding(l_columnName);
            dataColumn.Width = l_iWidth;

            if (l_bWrap)
            {
                // Wrapping columns use styles: the display TextBlock wraps, and the editing
                // TextBox wraps, accepts Enter for new lines and takes its read-only state from
                // the editing style instead of the column.
                Style style = new Style(typeof(TextBlock));
                style.Setters.Add(new Setter(TextBlock.TextWrappingProperty, TextWrapping.Wrap));
                style.Setters.Add(new Setter(TextBox.AcceptsReturnProperty, true));
                dataColumn.ElementStyle = style;

                Style editingStyle = new Style(typeof(TextBox));
                editingStyle.Setters.Add(new Setter(TextBox.TextWrappingProperty, TextWrapping.Wrap));
                editingStyle.Setters.Add(new Setter(TextBox.AcceptsReturnProperty, true));
                editingStyle.Setters.Add(new Setter(TextBox.IsReadOnlyProperty, l_bReadOnly));
                dataColumn.EditingElementStyle = editingStyle;
            }
            else //do not wrap the text
            {
                // Without the styles, read-only state is set on the column itself.
                dataColumn.IsReadOnly = l_bReadOnly;
            }

            dataGrid.Columns.Add(dataColumn);

            // Rows are created only while the ID column is the sole column; later columns fill
            // only rows that already exist, so the ID list sets the row count. Filling 5 strings
            // into a 3-row table that already has a column writes 3 of them.
            if (l_fill != null)
            {
                for (int i = 0; i < l_fill.Count; i++)
                {
                    if (i >= m_stringData.Rows.Count && m_stringData.Columns.Count == 1)
                    {
                        m_stringData.Rows.Add();
                    }

                    if (i < m_stringData.Rows.Count)
                    {
                        // The new column is the last one, so its index is Columns.Count - 1.
                        m_stringData.Rows[i][m_stringData.Columns.Count - 1] = l_fill[i];
                    }
                }
            }

            // The third column is the target language; once it exists, import and publish are
            // enabled.
            if (IsReadyToPublish)
            {
                m_importJson.IsEnabled = true;
                m_publishItem.IsEnabled = true;
            }
        }

#pragma warning restore 0219

        //=============================================================================

        private void NewLang(object sender, ExecutedRoutedEventArgs e)
        {
            // convenient dialog to create a single text value
            InputBox dialog = new InputBox("Add Language", "Language:", "");

            // Cancel or an empty name leaves the grid unchanged.
            if (dialog.ShowDialog() == true && dialog.txtValue.Text != "")
            {
                // Starts a blank project for the new language.
                m_projSettings = new LangProjectSettings();

                // ensure only 1 column at a time
                if (IsReadyToPublish)
                {
                    // Drops the current target column so the new one lands at index 2.
                    m_stringData.Columns.RemoveAt(2);
                    dataGrid.Columns.RemoveAt(2);
                }

                // Clearing the path makes the next save ask for a file.
                m_filename = "";

                // Adds an editable, wrapped target column with no values.
                AddColumn(dialog.txtValue.Text, 400, true, false, null);
            }

            e.Handled = true;
        }

        //=============================================================================

        private void OpenLang(object sender, ExecutedRoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.InitialDirectory = m_currentPath;
            dlg.FileName = "";
            dlg.DefaultExt = ".json";
            dlg.Filter = "JSON (.json)|*.json";

            if (dlg.ShowDialog() == true)
            {
                try
                {
                    // Project files are JSON forms of LangProjectSettings.
                    Stream fileStream = File.Open(dlg.FileName, FileMode.Open, FileAccess.Read, FileShare.Read);

                    //open it as an object
                    Object objRef = null;

                    // An unreadable project is refused before the open project and the grid change.
                    if (!Deserialize(out objRef, fileStream, typeof(LangProjectSettings)))
                    {
                        fileStream.Close();
                        throw new InvalidDataException("The file is not a language project.");
                    }

                    m_projSettings = (LangProjectSettings)objRef;

                    // Replaces any existing target column before adding the project's.
                    if (IsReadyToPublish)
                    {
                        m_stringData.Columns.RemoveAt(2);
                        dataGrid.Columns.RemoveAt(2);
                    }

                    AddColumn(m_projSettings.Name, 400, true, false, null);

                    // IDs and Values are parallel lists; each ID is found by a linear scan of
                    // column 0 and its value written to column 2. An ID with no matching row is
                    // dropped, and rows not named in the project stay empty.
                    for (int j = 0; j < m_projSettings.IDs.Count; j++)
                    {
                        bool found = false;

                        for(int i = 0; i < m_stringData.Rows.Count && !found; i++)
                            
                        {
                            if (m_projSettings.IDs[j] == m_stringData.Rows[i][0].ToString())
                            {
                                m_stringData.Rows[i][2] = m_projSettings.Values[j];
                                found = true;
                            }
                        }
                    }
                    fileStream.Close();
                    // Recorded only after a full load, so later saves overwrite this file.
                    m_filename = dlg.FileName;
                }
                catch (Exception exp)
                {
                    MessageBox.Show("Failed to open the project.\n" + exp.Message, "Open Failed", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            e.Handled = true;
        }

        //=============================================================================

        private void SaveLang(object sender, ExecutedRoutedEventArgs e)
        {
            // Without a target column there is nothing to save.
            if(IsReadyToPublish)
            {
                if (m_filename.Length == 0)
                {
                    SaveAsLang(sender, e);
                }
                else
                {
                    SaveProject(m_filename);
                }
            }
            // Null when called from PublishToSteam rather than as a command.
            if (e != null)
            {
                e.Handled = true;
            }
        }

        //=============================================================================

        private void SaveAsLang(object sender, ExecutedRoutedEventArgs e)
        {
            if (IsReadyToPublish)
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.InitialDirectory = m_currentPath;
                dlg.FileName = "";
                dlg.DefaultExt = ".json";
                dlg.Filter = "JSON (.json)|*.json";

                if (dlg.ShowDialog() == true)
                {
                    // Later dialogs open in the folder chosen here.
                    m_currentPath = Path.GetDirectoryName(dlg.FileName);
                    m_filename = dlg.FileName;

                    SaveProject(m_filename);
                }
            }
            if (e != null)
            {
                e.Handled = true;
            }
        }

        //=============================================================================

        void SaveProject(string i_filename)
        {
            // The project name is taken from the target column's name.
            m_projSettings.Name = m_stringData.Columns[2].ColumnName;

            m_projSettings.IDs.Clear();
            m_projSettings.Values.Clear();

            for (int i = 0; i < m_stringData.Rows.Count; i++)
            {
                // Only rows with a non-empty translation are stored, so the file lists IDs and
                // values for translated rows alone.
                if (m_stringData.Rows[i][2].ToString().Length > 0)
                {
                    m_projSettings.IDs.Add(m_stringData.Rows[i][0].ToString());
                    m_projSettings.Values.Add(m_stringData.Rows[i][2].ToString());
                }
            }

            //save the file
            Serialize(m_projSettings, i_filename);
        }

        //=============================================================================
        //Serializes an object into a Json file at the specified filepath
        public static void Serialize(object i_obj, string i_path)
        {
            // Creates the file or overwrites an existing one at the path.
            StreamWriter stringWriter = new StreamWriter(i_path);
            JsonTextWriter jsonWriter = new JsonTextWriter(stringWriter);
            // Uses the writer serializer, so the file is indented and includes $type names.
            mSerializer.Serialize(jsonWriter, i_obj);
            jsonWriter.Flush();
            stringWriter.Close();
        }

        //=============================================================================
        private void ListBaseLanguages()
        {
            // Resolved against the working directory.
            DirectoryInfo dirInfo = new DirectoryInfo(BASE_LOC_PATH);

            if (dirInfo.Exists)
            {
                // Cleared only when the folder exists; otherwise the list keeps its existing
                // items.
                m_baseLanguages.Items.Clear();

                foreach (FileInfo file in dirInfo.GetFiles("*.zpbn"))
                {
                    // Stores only the base name; OpenBaseLanguage re-appends .zpbn.
                    m_baseLanguages.Items.Add(Path.GetFileNameWithoutExtension(file.Name));
                }
            }
        }

        //=============================================================================

        private void FindIds()
        {
            // Scans assemblies in the working directory and stops at the first one that defines
            // the LocID type.
            DirectoryInfo dirInfo = new DirectoryInfo(Directory.GetCurrentDirectory());

            // Assemblies that fail to load are logged and skipped.
            foreach (FileInfo file in dirInfo.GetFiles("*.dll"))
            {
                try
                {
                    Assembly asm = Assembly.LoadFrom(file.FullName);
                    // Looks the type up by full name; null when this assembly lacks it.
                    Type type = asm.GetType("Paris.Game.Data.LocID");

                    if (type != null)
                    {
                        ListIds(type);
                        break;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("Failed to load assembly " + file.Name);
                }
            }
        }

        //=============================================================================

        private void ListIds(Type i_type)
        {
            // Enum.GetNames orders names by their underlying values, and that order becomes the
            // row order that base tables and imports are matched against by index.
            m_ids = Enum.GetNames(i_type).ToList();

            // Each Remove deletes one occurrence and does nothing when the name is absent.
            m_ids.Remove("Count");
            m_ids.Remove("None");
            // A fresh table replaces any previous one, and the grid's columns are cleared to
            // match.
            m_stringData = new DataTable();
            dataGrid.Columns.Clear();
            dataGrid.DataContext = m_stringData;
            // One row is created per ID because the table has no other columns yet.
            AddColumn("ID", 200, false, true, m_ids);
        }

        //=============================================================================

#pragma warning disable 0219

        private void PublishToSteam(object sender, RoutedEventArgs e)
        {
            if (IsReadyToPublish)
            {
                // Saves first; with no file yet this opens Save As.
                SaveLang(null, null);

                // An empty path here means the Save As was cancelled, so nothing is published.
                if (m_filename.Length > 0)
                {
                    List<string> strTable = new List<string>();

                    // Unlike SaveProject, every row goes in, empty ones too, so list index matches
                    // row and ID order.
                    for (int i = 0; i < m_stringData.Rows.Count; i++)
                    {
                        strTable.Add(m_stringData.Rows[i][2].ToString());
                    }

                    // The project's folder is passed along with the settings and strings.
                    SteamPublishWindow win = new SteamPublishWindow(m_projSettings, strTable, Path.GetDirectoryName(m_filename));
                    if (win.ShowDialog() == true)
                    {
                        // Saves again after a successful publish, writing m_projSettings back to
                        // the project file.
                        SaveLang(null, null);

                        // When the window reports the workshop agreement is needed, that dialog
                        // replaces the success message.
                        if (win.RequireWorkshopAgreement)
                        {
                           AcceptAgreementDialog agreementWin = new AcceptAgreementDialog();
                           agreementWin.ShowDialog();
                        }
                        else
                        {
                            MessageBox.Show("File succesfully published!", "Success!", MessageBoxButton.OK);
                        }
                    }
                }
            }
        }

#pragma warning restore 0219

        //=============================================================================

        string TranslateText(string input, string languagePair)
        {
            // The base URL comes from the GoogleTranslateUrl app setting; the text is escaped and
            // the language pair passed as given, such as en|es.
            string url = String.Format(System.Configuration.ConfigurationManager.AppSettings["GoogleTranslateUrl"] + "?hl=en&ie=UTF8&text={0}&langpair={1}", Uri.EscapeDataString(input), languagePair);
            WebClient webClient = new WebClient();
            // Blocking download on the calling thread.
            string result = webClient.DownloadString(url);
            // Entities are decoded first so the markers and text below are plain.
            result = WebUtility.HtmlDecode(result);
            // Both markers must be present or the substring steps below could not find their
            // bounds.
            if (result.IndexOf("<span title=\"") < 0 || result.IndexOf("</span>") < 0)
                throw new InvalidDataException("The translation service returned no translation.");
            // Extracts the first span's inner text: for <span title="Hi">Hola</span>, it cuts
            // after the title marker, then after the tag's >, then up to </span>, giving Hola.
            result = result.Substring(result.IndexOf("<span title=\"") + "<span title=\"".Length);
            result = result.Substring(result.IndexOf(">") + 1);
            result = result.Substring(0, result.IndexOf("</span>"));
            return result.Trim();
        }

        //=============================================================================

        private void GoogleTranslate(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < m_stringData.Rows.Count; i++)
            {
                // Only empty cells, or cells containing U+FFFD (the replacement character), are
                // translated; others keep their text.
                if (m_stringData.Rows[i][2].ToString().Length == 0
                 || m_stringData.Rows[i][2].ToString().Contains("�"))
                {
                    try
                    {
                        // Translates from the base column with the fixed pair en|es, whatever the
                        // columns are named.
                        m_stringData.Rows[i][2] = TranslateText(m_stringData.Rows[i][1].ToString(), "en|es");
                    }
                    catch (Exception exp)
                    {
                        MessageBox.Show("Failed to translate.\n" + exp.Message, "Translate Failed", MessageBoxButton.OK, MessageBoxImage.Hand);
                        // The first failure ends the run; rows already translated keep their new
                        // values.
                        return;
                    }
                    Console.WriteLine(m_stringData.Rows[i][2].ToString());
                    // 50 ms pause between requests; the loop runs on the UI thread.
                    Thread.Sleep(50);
                }
            }
        }

        //=============================================================================
        private void ImportToLanguage(object sender, RoutedEventArgs e)
        {
            if (IsReadyToPublish)
            {

                OpenFileDialog dlg = new OpenFileDialog();
                dlg.InitialDirectory = m_currentPath;
                dlg.FileName = "";
                dlg.DefaultExt = ".json";
                dlg.Filter = "JSON (.json)|*.json";

                if (dlg.ShowDialog() == true)
                {
                    Stream fileStream = null;
                    try
                    {
                        fileStream = File.Open(dlg.FileName, FileMode.Open, FileAccess.Read, FileShare.Read);

                        //open it as an object
                        Object objRef = null;

                        // Expects a JSON array of strings, one per row in row order.
                        Deserialize(out objRef, fileStream, typeof(List<string>));

                        List<string> storedStrings = (List<string>)objRef;

                        // Pairs by index: extra strings are ignored, and rows past the end of a
                        // shorter list keep their values.
                        for (int i = 0; i < m_stringData.Rows.Count && i < storedStrings.Count; i++)
                        {
                            m_stringData.Rows[i][2] = storedStrings[i];
                        }

                        fileStream.Close();
                        fileStream = null;
                    }
                    catch (Exception exp) 
                    {
                        // Closes the stream when the failure came after it was opened.
                        if (fileStream != null)
                        {
                            fileStream.Close();
                        }
                        MessageBox.Show("Failed to import the file.\n" + exp.Message, "Import Failed", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
            }
        }

    }
}
