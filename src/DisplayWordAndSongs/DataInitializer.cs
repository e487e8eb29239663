/*
 * Runs startup in two public stages. RegisterVersion fills the static RegistrationInfo fields from
 * the running assembly and its file, and calls a SQL Server stored procedure to get a registration
 * id. When that id is nonzero, it calls a second procedure that may offer a newer build; if the
 * user accepts, the returned bytes are written beside the executable, files are renamed, the app
 * restarts and this process exits. InitializeDatabase opens the SQLite connection kept in
 * Connection and runs setup statements. It then calls SynchronizePreferences, which copies three
 * server result sets into SQLite, and finally reloads the screen list. SynchronizePreferences
 * sends RegistrationId and builds its connection from ConnectionStringPrefix, so RegisterVersion
 * should run before InitializeDatabase.
 */
namespace DisplayWordAndSongs;

using a;
using System;
using System.IO;
using System.Linq;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.Data;
using System.Reflection;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Threading;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Windows.Threading;
using System.Globalization;
using Caliburn.Micro;

public class DataInitializer
{

    /// <summary>
    /// SQLite connection opened by InitializeDatabase; SynchronizePreferences runs every local
    /// command on it, so it must already be open.
    /// </summary>
    public static SQLiteConnection Connection;
    /// <summary>
    /// Shared command slot: each step assigns a new SQLiteCommand, executes it, then disposes it
    /// before the next assignment.
    /// </summary>
    public static SQLiteCommand Command;
    /// <summary>
    /// Holds the text of the two statements run inside the last transaction of
    /// SynchronizePreferences.
    /// </summary>
    public static String Sql;
    /// <summary>
    /// Parsed with the current culture on first use of the class; text that does not parse throws
    /// during type initialization.
    /// </summary>
    public static DateTime ReferenceDate = DateTime.Parse(m.펄퍴());

    /// <summary>
    /// The order of the phases matters. Identity and file details are gathered first because the
    /// registration call sends them. The update check runs only if registration produced a nonzero
    /// id. The connection string is rebuilt at the end, so it is set even when both server calls
    /// fail.
    /// </summary>
    public static void RegisterVersion(ProgressReporter e)
    {

        RegistrationInfo.ProgramAssembly = AppGlobals.ProgramAssembly;
        RegistrationInfo.IdentityName = WindowsIdentity.GetCurrent().Name;
        // IdentityName is the Windows account in DOMAIN\name form; FormatUserName turns it into
        // the display form sent to the server.
        RegistrationInfo.UserName = FormatUserName(RegistrationInfo.IdentityName);
        RegistrationInfo.MachineName = Environment.MachineName;
        RegistrationInfo.AppName = AppGlobals.AppName;
        // AppName is used as a full path: directory and file name are split from it, and the
        // update step builds paths by joining AppDirectory with other names.
        RegistrationInfo.AppDirectory = Path.GetDirectoryName(RegistrationInfo.AppName);
        RegistrationInfo.AppFileName = Path.GetFileName(RegistrationInfo.AppName);
        RegistrationInfo.VersionInfo = AppGlobals.VersionInfo;
        RegistrationInfo.AppFileInfo = new FileInfo(RegistrationInfo.AppName);
        // This runs outside any try block, so a file at AppName that cannot be opened stops
        // RegisterVersion with an exception.
        RegistrationInfo.FileHash = ComputeFileHash(RegistrationInfo.AppName);

        e.Report(m.퍠(), 5);

        try
        {

            // The connection string is the stored prefix plus the suffix from m.퍽(); the same
            // expression is rebuilt before every server call in this class.
            RegistrationInfo.ConnectionString = RegistrationInfo.ConnectionStringPrefix + m.퍽();

            using (SqlConnection con = new SqlConnection(RegistrationInfo.ConnectionString))
            {

                using (SqlCommand cmd = new SqlCommand(m.퍷(), con))
                {

                    // The command text is treated as a stored procedure name, and each call waits
                    // at most 30 seconds.
                    cmd.CommandType = CommandType.StoredProcedure;

                    cmd.CommandTimeout = 30;

                    // Parameters are added by name. DBNull.Value sends SQL NULL. StartTime is sent
                    // as both local and UTC text in the m.퍰() format, along with the zone's
                    // standard name and its offset at that moment; a +2 hour offset becomes
                    // "02:00:00" and -5 hours becomes "-05:00:00".
                    cmd.Parameters.Add(m.페(), SqlDbType.DateTime2).Value = m.펔();
                    cmd.Parameters.Add(m.퍀(), SqlDbType.DateTime2).Value = DBNull.Value;
                    cmd.Parameters.Add(m.펗(), SqlDbType.TinyInt).Value = 0;
                    cmd.Parameters.Add(m.펀(), SqlDbType.NVarChar).Value = RegistrationInfo.MachineName;
                    cmd.Parameters.Add(m.퍿(), SqlDbType.NVarChar).Value = RegistrationInfo.UserName;
                    cmd.Parameters.Add(m.팳(), SqlDbType.DateTime2).Value = RegistrationInfo.StartTime.ToString(m.퍰());
                    cmd.Parameters.Add(m.펍(), SqlDbType.NVarChar).Value = RegistrationInfo.TimeZone.StandardName;
                    cmd.Parameters.Add(m.퍸(), SqlDbType.DateTime2).Value = RegistrationInfo.StartTime.ToUniversalTime().ToString(m.퍰());
                    cmd.Parameters.Add(m.펎(), SqlDbType.NVarChar).Value = RegistrationInfo.TimeZone.GetUtcOffset(RegistrationInfo.StartTime).ToString();
                    cmd.Parameters.Add(m.펞(), SqlDbType.NVarChar).Value = DBNull.Value;
                    cmd.Parameters.Add(m.펢(), SqlDbType.NVarChar).Value = RegistrationInfo.AppDirectory;
                    cmd.Parameters.Add(m.퍈(), SqlDbType.NVarChar).Value = RegistrationInfo.AppFileName;
                    cmd.Parameters.Add(m.팰(), SqlDbType.NVarChar).Value = RegistrationInfo.VersionInfo.OriginalFilename;
                    cmd.Parameters.Add(m.팫(), SqlDbType.NVarChar).Value = RegistrationInfo.ProgramAssembly.GetName().Version.ToString();
                    cmd.Parameters.Add(m.펁(), SqlDbType.NVarChar).Value = RegistrationInfo.VersionInfo.FileVersion;
                    cmd.Parameters.Add(m.퍯(), SqlDbType.NVarChar).Value = RegistrationInfo.VersionInfo.FileDescription;
                    cmd.Parameters.Add(m.퍆(), SqlDbType.NVarChar).Value = RegistrationInfo.VersionInfo.Comments;
                    cmd.Parameters.Add(m.퍐(), SqlDbType.NVarChar).Value = RegistrationInfo.VersionInfo.CompanyName;
                    cmd.Parameters.Add(m.팿(), SqlDbType.NVarChar).Value = RegistrationInfo.VersionInfo.ProductVersion;
                    cmd.Parameters.Add(m.퍢(), SqlDbType.NVarChar).Value = RegistrationInfo.VersionInfo.ProductName;
                    cmd.Parameters.Add(m.펉(), SqlDbType.NVarChar).Value = RegistrationInfo.VersionInfo.LegalCopyright;
                    cmd.Parameters.Add(m.퍻(), SqlDbType.NVarChar).Value = RegistrationInfo.VersionInfo.LegalTrademarks;
                    // If the assembly has no GuidAttribute, GetCustomAttribute returns null and
                    // .Value throws; the catch below absorbs it and no registration call is made.
                    cmd.Parameters.Add(m.퍺(), SqlDbType.NVarChar).Value = RegistrationInfo.ProgramAssembly.GetCustomAttribute<GuidAttribute>().Value.ToUpper();
                    cmd.Parameters.Add(m.퍵(), SqlDbType.NVarChar).Value = RegistrationInfo.VersionInfo.Language;
                    cmd.Parameters.Add(m.퍊(), SqlDbType.DateTime2).Value = RegistrationInfo.AppFileInfo.CreationTime.ToUniversalTime();
                    cmd.Parameters.Add(m.팬(), SqlDbType.DateTime2).Value = RegistrationInfo.AppFileInfo.LastWriteTime.ToUniversalTime();
                    // FileInfo.Length is a long byte count, so it is sent as BigInt.
                    cmd.Parameters.Add(m.퍶(), SqlDbType.BigInt).Value = RegistrationInfo.AppFileInfo.Length;
                    cmd.Parameters.Add(m.퍩(), SqlDbType.NVarChar).Value = RegistrationInfo.FileHash;
                    cmd.Parameters.Add(m.펠(), SqlDbType.NVarChar).Value = DBNull.Value;
                    cmd.Parameters.Add(m.퍄(), SqlDbType.NVarChar).Value = DBNull.Value;

                    // Output parameter that the procedure fills with the new registration id; it
                    // is read back after ExecuteNonQuery.
                    cmd.Parameters.Add(m.퍎(), SqlDbType.Int).Direction = ParameterDirection.Output;

                    con.Open();

                    cmd.ExecuteNonQuery();

                    // Convert.ToInt32 throws on DBNull, so a NULL id goes to the catch and
                    // RegistrationId keeps its previous value.
                    RegistrationInfo.RegistrationId = Convert.ToInt32(cmd.Parameters[m.퍎()].Value);

                    con.Close();

                }
            }
        }
        catch
        { }

        try
        {

            // A zero id skips the whole update check, so no update prompt is shown.
            if (RegistrationInfo.RegistrationId != 0)
            {

                RegistrationInfo.ConnectionString = RegistrationInfo.ConnectionStringPrefix + m.퍽();

                using (SqlConnection con = new SqlConnection(RegistrationInfo.ConnectionString))
                {

                    using (SqlCommand cmd = new SqlCommand(m.퍾(), con))
                    {

                        cmd.CommandType = CommandType.StoredProcedure;

                        cmd.CommandTimeout = 30;

                        cmd.Parameters.Add(m.퍎(), SqlDbType.Int).Value = RegistrationInfo.RegistrationId;
                        cmd.Parameters.Add(m.패(), SqlDbType.NVarChar, 128).Value = RegistrationInfo.ProgramAssembly.GetName().Version.ToString();
                        cmd.Parameters.Add(m.퍴(), SqlDbType.TinyInt).Value = RegistrationInfo.퍯;

                        // Output parameters need explicit sizes. A size of -1 maps to MAX, so the
                        // file bytes and notes are not truncated; the other text outputs are
                        // capped at 128 or 4000 characters.
                        cmd.Parameters.Add(m.퍇(), SqlDbType.NVarChar, 128).Direction = ParameterDirection.Output;
                        cmd.Parameters.Add(m.펑(), SqlDbType.VarBinary, -1).Direction = ParameterDirection.Output;
                        cmd.Parameters.Add(m.퍡(), SqlDbType.DateTime).Direction = ParameterDirection.Output;
                        cmd.Parameters.Add(m.퍉(), SqlDbType.NVarChar, -1).Direction = ParameterDirection.Output;
                        cmd.Parameters.Add(m.팧(), SqlDbType.NVarChar, 4000).Direction = ParameterDirection.Output;
                        cmd.Parameters.Add(m.팶(), SqlDbType.NVarChar, 4000).Direction = ParameterDirection.Output;

                        con.Open();

                        cmd.ExecuteNonQuery();

                        // A NULL output arrives as DBNull.Value, and its ToString() is empty, so a
                        // NULL version leaves Length at 0. Convert.ToDateTime and the byte[] cast
                        // below throw on DBNull instead; that exception goes to the catch.
                        string newVersion = cmd.Parameters[m.퍇()].Value.ToString();
                        DateTime versionDate = Convert.ToDateTime(cmd.Parameters[m.퍡()].Value);
                        string versionNotes = cmd.Parameters[m.퍉()].Value.ToString();
                        string profileInstallBox = cmd.Parameters[m.팧()].Value.ToString();
                        string versionInstallMessage = cmd.Parameters[m.팶()].Value.ToString();
                        Byte[] file = (Byte[])cmd.Parameters[m.펑()].Value;

                        con.Close();

                        // A nonempty version string offers the update. The server supplies the
                        // dialog text and caption, and only a Yes answer continues.
                        if (newVersion.Length > 0)
                        {
                            e.Report(m.펃(), 7);

                            if (System.Windows.MessageBox.Show(versionInstallMessage, profileInstallBox, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                            {

                                e.Report(m.퍓(), 8);

                                // Any leftover file with the download name is deleted, then the
                                // received bytes are written to it in full.
                                if (File.Exists(RegistrationInfo.AppDirectory + m.퍑())) { File.Delete(RegistrationInfo.AppDirectory + m.퍑()); }

                                using (var stream = new FileStream(RegistrationInfo.AppDirectory + m.퍑(), FileMode.Create, FileAccess.Write)) { stream.Write(file, 0, file.Length); }

                                // File.Move throws if the destination exists, so the backup name
                                // is cleared first; the current file is then renamed to the backup
                                // name, and the downloaded file takes the current name.
                                if (File.Exists(RegistrationInfo.AppDirectory + m.팺())) { File.Delete(RegistrationInfo.AppDirectory + m.팺()); }

                                File.Move(RegistrationInfo.AppDirectory + m.퍋(), RegistrationInfo.AppDirectory + m.팺());

                                Thread.Sleep(1000);

                                File.Move(RegistrationInfo.AppDirectory + m.퍑(), RegistrationInfo.AppDirectory + m.퍋());

                                Thread.Sleep(1000);

                                // Starts AppName again, then ends this process with exit code -1.
                                // Nothing after this call runs, either here or in the caller.
                                Process.Start(RegistrationInfo.AppName);

                                Environment.Exit(-1);

                            }
                        }
                        else
                        {
                            // No new version: progress is reported and startup continues.
                            e.Report(m.팻(), 7);
                        }

                    }
                }
            }
        }
        catch
        { }

        // Reassigned after both try blocks, so the prefix plus suffix is in place on every path
        // that gets here.
        RegistrationInfo.ConnectionString = RegistrationInfo.ConnectionStringPrefix + m.퍽();

    }

    /// <summary>
    /// Nothing here catches exceptions, so a SQLite failure reaches the caller. The five setup
    /// statements run before SynchronizePreferences reads local timestamps and inserts rows, and
    /// the statement after it runs only once the sync has finished.
    /// </summary>
    public static void InitializeDatabase(ProgressReporter e)
    {
        e.Report(m.펒(), 12);

        // Opened once and kept open in the static field for SynchronizePreferences and the
        // statements that follow.
        Connection = new SQLiteConnection(m.퍪());
        Connection.Open();

        // ExecuteNonQuery discards any rows a statement returns; each command is disposed before
        // Command is reassigned.
        Command = new SQLiteCommand(m.펅(), Connection);
        Command.ExecuteNonQuery();
        Command.Dispose();

        Command = new SQLiteCommand(m.퍮(), Connection);
        Command.ExecuteNonQuery();
        Command.Dispose();

        Command = new SQLiteCommand(m.팹(), Connection);
        Command.ExecuteNonQuery();
        Command.Dispose();

        Command = new SQLiteCommand(m.펡(), Connection);
        Command.ExecuteNonQuery();
        Command.Dispose();

        Command = new SQLiteCommand(m.퍤(), Connection);
        Command.ExecuteNonQuery();
        Command.Dispose();

        SynchronizePreferences(e);

        Command = new SQLiteCommand(m.팯(), Connection);
        Command.ExecuteNonQuery();
        Command.Dispose();

        e.Report(m.펚(), 90);

        // Screens are reloaded only after all database work, just before progress reaches 100.
        ScreenManager.LoadScreens();

        e.Report(m.팵(), 100);

    }

    /// <summary>
    /// Keeps the text before the first backslash, adds m.퍘(), then title-cases the text after the
    /// last backslash. Without a backslash, m.펈() is used instead of domain plus joiner.
    /// Lowercasing comes first because ToTitleCase leaves all-caps words unchanged. Example:
    /// "CORP\BUILDUSER" becomes "CORP" + m.퍘() + "Builduser".
    /// </summary>
    private static string FormatUserName(string value)
    {
        // A null or empty argument falls back to the current Windows identity name.
        if (string.IsNullOrEmpty(value)) { value = WindowsIdentity.GetCurrent().Name; }

        int idx = value.IndexOf('\\');

        return ((idx != -1 ? value.Substring(0, idx) + m.퍘() : m.펈()) + new CultureInfo(m.펖(), false).TextInfo.ToTitleCase(value.Split('\\').Last().ToLower()));
    }

    /// <summary>
    /// Streams the file through SHA-1. BitConverter.ToString renders the 20-byte digest as 20
    /// hyphen-joined hex pairs, such as "0A-1B-…". Each m.팪() is then replaced with m.펈() and the
    /// result is uppercased. A missing file throws to the caller.
    /// </summary>
    private static string ComputeFileHash(string value)
    {
        using (var sha1 = System.Security.Cryptography.SHA1.Create())
        {
            using (var stream = File.OpenRead(value))
            {
                return BitConverter.ToString(sha1.ComputeHash(stream)).Replace(m.팪(), m.펈()).ToUpperInvariant();
            }
        }
    }

    /// <summary>
    /// Reads two local timestamps and passes them to three server procedures, loading the results
    /// into DataTables. It then runs two local statements and inserts each table's rows in its own
    /// transaction. Last, it runs two more statements in a final transaction.
    /// </summary>
    private static void SynchronizePreferences(ProgressReporter e)
    {

        e.Report(m.펛(), 15);

        Command = new SQLiteCommand(m.퍃(), Connection);
        // If the query returns no row, ExecuteScalar gives null and Convert.ToDateTime turns it
        // into DateTime.MinValue. That value is then sent to the server as the earliest possible
        // DateTime2.
        DateTime preferencesModified = Convert.ToDateTime(Command.ExecuteScalar());
        Command.Dispose();

        Command = new SQLiteCommand(m.퍌(), Connection);
        DateTime appsModified = Convert.ToDateTime(Command.ExecuteScalar());
        Command.Dispose();

        // The tables start empty. If a server call throws, the catch keeps the rows already
        // loaded, and the inserts below run over whatever each table holds, possibly none.
        DataTable pref = new DataTable();
        DataTable cat = new DataTable();
        DataTable apps = new DataTable();

        e.Report(m.펙(), 20);

        try
        {

            // Each procedure gets its own connection and a 300-second timeout, because these calls
            // return whole result sets.
            using (SqlConnection con = new SqlConnection(RegistrationInfo.ConnectionStringPrefix + m.퍽()))
            {

                using (SqlCommand cmd = new SqlCommand(m.펝(), con))
                {

                    cmd.CommandType = CommandType.StoredProcedure;

                    cmd.CommandTimeout = 300;

                    cmd.Parameters.Add(m.퍎(), SqlDbType.Int).Value = RegistrationInfo.RegistrationId;
                    cmd.Parameters.Add(m.펐(), SqlDbType.DateTime2).Value = preferencesModified;

                    con.Open();

                    pref.Load(cmd.ExecuteReader());

                    con.Close();

                }
            }

            using (SqlConnection con = new SqlConnection(RegistrationInfo.ConnectionStringPrefix + m.퍽()))
            {

                using (SqlCommand cmd = new SqlCommand(m.퍍(), con))
                {

                    cmd.CommandType = CommandType.StoredProcedure;

                    cmd.CommandTimeout = 300;

                    cmd.Parameters.Add(m.퍎(), SqlDbType.Int).Value = RegistrationInfo.RegistrationId;
                    // This call sends preferencesModified, like the first one; only the third call
                    // uses appsModified.
                    cmd.Parameters.Add(m.펐(), SqlDbType.DateTime2).Value = preferencesModified;

                    con.Open();

                    cat.Load(cmd.ExecuteReader());

                    con.Close();

                }
            }

            using (SqlConnection con = new SqlConnection(RegistrationInfo.ConnectionStringPrefix + m.퍽()))
            {
                using (SqlCommand cmd = new SqlCommand(m.펇(), con))
                {

                    cmd.CommandType = CommandType.StoredProcedure;

                    cmd.CommandTimeout = 300;

                    cmd.Parameters.Add(m.퍎(), SqlDbType.Int).Value = RegistrationInfo.RegistrationId;
                    cmd.Parameters.Add(m.펐(), SqlDbType.DateTime2).Value = appsModified;

                    con.Open();

                    apps.Load(cmd.ExecuteReader());

                    con.Close();

                }
            }

        }
        catch
        { }

        // These two local statements run whether or not the server downloads succeeded.
        Command = new SQLiteCommand(m.펆(), Connection);
        Command.ExecuteNonQuery();
        Command.Dispose();

        Command = new SQLiteCommand(m.퍭(), Connection);
        Command.ExecuteNonQuery();
        Command.Dispose();

        e.Report(m.팷(), 30);

        // One parameterized command is built once. For each row only the parameter values change,
        // and all rows commit together.
        using (SQLiteTransaction transaction = Connection.BeginTransaction())
        {
            using (SQLiteCommand sqlCommand = Connection.CreateCommand())
            {
                sqlCommand.CommandText = m.퍟();

                SQLiteParameter sqlId = sqlCommand.Parameters.Add(m.퍼(), DbType.Int32);
                SQLiteParameter sqlName = sqlCommand.Parameters.Add(m.펓(), DbType.String);
                SQLiteParameter sqlNameRo = sqlCommand.Parameters.Add(m.펟(), DbType.String);
                SQLiteParameter sqlLocale = sqlCommand.Parameters.Add(m.퍒(), DbType.String);
                SQLiteParameter sqlLocaleRo = sqlCommand.Parameters.Add(m.팮(), DbType.String);
                SQLiteParameter sqlLanguageEnglish = sqlCommand.Parameters.Add(m.펌(), DbType.String);
                SQLiteParameter sqlLanguageNative = sqlCommand.Parameters.Add(m.팾(), DbType.String);
                SQLiteParameter sqlAuthor = sqlCommand.Parameters.Add(m.팴(), DbType.String);
                SQLiteParameter sqlAuthorRo = sqlCommand.Parameters.Add(m.퍅(), DbType.String);
                SQLiteParameter sqlCopyright1 = sqlCommand.Parameters.Add(m.퍜(), DbType.String);
                SQLiteParameter sqlCopyright2 = sqlCommand.Parameters.Add(m.펏(), DbType.String);
                SQLiteParameter sqlCopyright3 = sqlCommand.Parameters.Add(m.퍲(), DbType.String);
                SQLiteParameter sqlCopyright4 = sqlCommand.Parameters.Add(m.퍫(), DbType.String);
                SQLiteParameter sqlFileName = sqlCommand.Parameters.Add(m.팼(), DbType.String);
                SQLiteParameter sqlPagesLength = sqlCommand.Parameters.Add(m.퍳(), DbType.Int32);
                SQLiteParameter sqlPackageGuid = sqlCommand.Parameters.Add(m.퍦(), DbType.Int32);
                SQLiteParameter sqlType = sqlCommand.Parameters.Add(m.퍣(), DbType.Int32);
                SQLiteParameter sqlFontNameSize = sqlCommand.Parameters.Add(m.퍬(), DbType.Int32);
                SQLiteParameter sqlPageFontName = sqlCommand.Parameters.Add(m.펜(), DbType.Double);
                SQLiteParameter sqlPageFontNameSize = sqlCommand.Parameters.Add(m.퍥(), DbType.Int32);
                SQLiteParameter sqlMultiPart = sqlCommand.Parameters.Add(m.퍚(), DbType.Int32);
                SQLiteParameter sqlMultiPartNo = sqlCommand.Parameters.Add(m.퍂(), DbType.Int32);
                SQLiteParameter sqlChannel = sqlCommand.Parameters.Add(m.퍧(), DbType.Int32);
                SQLiteParameter sqlPageLanguage = sqlCommand.Parameters.Add(m.팤(), DbType.Int32);
                SQLiteParameter sqlReferenceNo = sqlCommand.Parameters.Add(m.퍗(), DbType.Int32);
                SQLiteParameter sqlVersionNo = sqlCommand.Parameters.Add(m.퍎(), DbType.Int32);
                SQLiteParameter sqlThemesPlural = sqlCommand.Parameters.Add(m.팣(), DbType.String);
                SQLiteParameter sqlThemesNonPlural = sqlCommand.Parameters.Add(m.퍔(), DbType.String);
                SQLiteParameter sqlPublicationYear = sqlCommand.Parameters.Add(m.팦(), DbType.Int32);
                SQLiteParameter sqlPublisher = sqlCommand.Parameters.Add(m.퍨(), DbType.String);
                SQLiteParameter sqlNoPrefs = sqlCommand.Parameters.Add(m.펕(), DbType.Int32);
                SQLiteParameter sqlDate = sqlCommand.Parameters.Add(m.팸(), DbType.String);
                SQLiteParameter sqlDateRo = sqlCommand.Parameters.Add(m.퍏(), DbType.String);
                SQLiteParameter sqlVersionAssembly = sqlCommand.Parameters.Add(m.펐(), DbType.String);

                foreach (DataRow r in pref.Rows)
                {
                    sqlId.Value = r[m.펊()];
                    sqlName.Value = r[m.팲()];
                    sqlNameRo.Value = r[m.팽()];
                    sqlLocale.Value = r[m.팱()];
                    sqlLocaleRo.Value = r[m.펋()];
                    sqlLanguageEnglish.Value = r[m.퍕()];
                    sqlLanguageNative.Value = r[m.팥()];
                    sqlAuthor.Value = r[m.팭()];
                    sqlAuthorRo.Value = r[m.퍙()];
                    sqlCopyright1.Value = r[m.펂()];
                    sqlCopyright2.Value = r[m.퍖()];
                    sqlCopyright3.Value = r[m.퍹()];
                    sqlCopyright4.Value = r[m.퍞()];
                    sqlFileName.Value = r[m.팩()];
                    sqlPagesLength.Value = r[m.펄퍁()];
                    sqlPackageGuid.Value = r[m.펄펄()];
                    sqlType.Value = r[m.펄퍝()];
                    sqlFontNameSize.Value = r[m.펄퍛()];
                    sqlPageFontName.Value = r[m.펄퍱()];
                    sqlPageFontNameSize.Value = r[m.펄퍠()];
                    sqlMultiPart.Value = r[m.펄퍽()];
                    sqlMultiPartNo.Value = r[m.펄퍷()];
                    sqlChannel.Value = r[m.펄페()];
                    sqlPageLanguage.Value = r[m.펄펔()];
                    sqlReferenceNo.Value = r[m.펄퍀()];
                    sqlVersionNo.Value = r[m.펄펗()];
                    // Date columns: DBNull becomes null and is stored as NULL. Other values are
                    // converted to DateTime and stored as text in the m.퍰() format, the same
                    // format RegisterVersion uses for StartTime.
                    sqlThemesPlural.Value = r[m.펄펀()] != DBNull.Value ? Convert.ToDateTime(r[m.펄펀()]).ToString(m.퍰()) : null;
                    sqlThemesNonPlural.Value = r[m.펄퍿()] != DBNull.Value ? Convert.ToDateTime(r[m.펄퍿()]).ToString(m.퍰()) : null;
                    sqlPublicationYear.Value = r[m.펄팳()];
                    sqlPublisher.Value = r[m.펄퍰()];
                    sqlNoPrefs.Value = r[m.펄펍()];
                    sqlDate.Value = r[m.펄퍸()] != DBNull.Value ? Convert.ToDateTime(r[m.펄퍸()]).ToString(m.퍰()) : null;
                    sqlDateRo.Value = r[m.펄펎()] != DBNull.Value ? Convert.ToDateTime(r[m.펄펎()]).ToString(m.퍰()) : null;
                    sqlVersionAssembly.Value = r[m.펄펞()] != DBNull.Value ? Convert.ToDateTime(r[m.펄펞()]).ToString(m.퍰()) : null;

                    sqlCommand.ExecuteNonQuery();
                }

                // If an insert throws, the uncommitted transaction rolls back when disposed, and
                // the exception leaves this method uncaught.
                transaction.Commit();
            }
        }

        // Same pattern for the second server table: rows are tied back to the preference id and
        // committed as one transaction.
        using (SQLiteTransaction transaction = Connection.BeginTransaction())
        {
            using (SQLiteCommand sqlCommand = Connection.CreateCommand())
            {
                sqlCommand.CommandText = m.펄펢();

                SQLiteParameter sqlId = sqlCommand.Parameters.Add(m.펄퍈(), DbType.Int32);
                SQLiteParameter sqlPreferenceId = sqlCommand.Parameters.Add(m.퍼(), DbType.Int32);
                SQLiteParameter sqlLeftMargin = sqlCommand.Parameters.Add(m.펄팰(), DbType.Int32);
                SQLiteParameter sqlTopMargin = sqlCommand.Parameters.Add(m.펄팫(), DbType.Int32);
                SQLiteParameter sqlSpaceLines = sqlCommand.Parameters.Add(m.펄펁(), DbType.Int32);
                SQLiteParameter sqlColor = sqlCommand.Parameters.Add(m.펄퍯(), DbType.String);
                SQLiteParameter sqlDate = sqlCommand.Parameters.Add(m.퍏(), DbType.String);
                SQLiteParameter sqlVersionAssembly = sqlCommand.Parameters.Add(m.펐(), DbType.String);

                foreach (DataRow r in cat.Rows)
                {
                    sqlId.Value = r[m.펄퍆()];
                    sqlPreferenceId.Value = r[m.펊()];
                    sqlLeftMargin.Value = r[m.펄퍐()];
                    sqlTopMargin.Value = r[m.펄팿()];
                    sqlSpaceLines.Value = r[m.펄퍢()];
                    sqlColor.Value = r[m.펄펉()];
                    sqlDate.Value = r[m.펄펎()] != DBNull.Value ? Convert.ToDateTime(r[m.펄펎()]).ToString(m.퍰()) : null;
                    sqlVersionAssembly.Value = r[m.펄펞()] != DBNull.Value ? Convert.ToDateTime(r[m.펄펞()]).ToString(m.퍰()) : null;

                    sqlCommand.ExecuteNonQuery();
                }

                transaction.Commit();
            }
        }

        using (SQLiteTransaction transaction = Connection.BeginTransaction())
        {
            using (SQLiteCommand sqlCommand = Connection.CreateCommand())
            {
                sqlCommand.CommandText = m.펄퍻();

                SQLiteParameter sqlId = sqlCommand.Parameters.Add(m.펄퍺(), DbType.Int32);
                SQLiteParameter sqlPreferenceId = sqlCommand.Parameters.Add(m.퍼(), DbType.Int32);
                SQLiteParameter sqlNumber = sqlCommand.Parameters.Add(m.펄퍵(), DbType.Int32);
                // Sent as Decimal rather than Double, unlike the other numeric columns in this
                // method.
                SQLiteParameter sqlFactor = sqlCommand.Parameters.Add(m.펄퍊(), DbType.Decimal);
                SQLiteParameter sqlDate = sqlCommand.Parameters.Add(m.퍏(), DbType.String);
                SQLiteParameter sqlVersionAssembly = sqlCommand.Parameters.Add(m.펐(), DbType.String);

                foreach (DataRow r in apps.Rows)
                {
                    sqlId.Value = r[m.펄팬()];
                    sqlPreferenceId.Value = r[m.펊()];
                    sqlNumber.Value = r[m.펄퍶()];
                    sqlFactor.Value = r[m.펄퍩()];
                    sqlDate.Value = r[m.펄펎()] != DBNull.Value ? Convert.ToDateTime(r[m.펄펎()]).ToString(m.퍰()) : null;
                    sqlVersionAssembly.Value = r[m.펄펞()] != DBNull.Value ? Convert.ToDateTime(r[m.펄펞()]).ToString(m.퍰()) : null;

                    sqlCommand.ExecuteNonQuery();
                }

                transaction.Commit();
            }
        }

        e.Report(m.펄펠(), 50);

        // The two statements below run through the Sql and Command fields while this transaction
        // is open, and they are committed together after progress reaches 70.
        using (SQLiteTransaction transactionToken = Connection.BeginTransaction())
        {

            Sql = m.펄퍄();
            Command = new SQLiteCommand(Sql, Connection);
            Command.ExecuteNonQuery();
            Command.Dispose();

            Sql = m.펄퍎();
            Command = new SQLiteCommand(Sql, Connection);
            Command.ExecuteNonQuery();
            Command.Dispose();

            e.Report(m.펄퍾(), 70);

            //Commit the transaction that is complete.
            transactionToken.Commit();

            e.Report(m.펄패(), 80);

        }
    }
}
