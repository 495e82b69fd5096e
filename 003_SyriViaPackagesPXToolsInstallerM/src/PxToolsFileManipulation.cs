/*
 * Builds an installer workspace under a KB folder and assembles NSIS installer sources from it.
 * Plain text counter files (CurrentSetup.txt, CurrentReorg.txt) hold the current setup and
 * reorganization numbers, and the Setup and Reorg folder names are derived from them. Copy helpers
 * move generated web files, reorganization runtime files and template files; they can filter files
 * by KB category through IsTargetFile, which maps a file name back to KB objects. MakeNsisSource
 * rewrites the template script at marker lines and appends one pair of pages per data store, and
 * DoNsis starts the NSIS compiler on the result. Several copy helpers write errors to the output
 * window and return false instead of throwing.
 */
using System;
using System.IO;
using Artech.Genexus.Common;
using SyriVia.Patterns.PXTools.Helper;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.UI.Framework.Services;
using Artech.Udm.Framework;
using Microsoft.Win32; 

namespace SyriVia.Packages.PXTools.InstallerManager
{
  class PxToolsFileManipulation
  {
    /// <summary>
    /// Verifica si el Installer ya fue inicializado.
    /// </summary>
    /// <param name="kbPath"></param>
    /// <returns></returns>
    public static bool FirstTime(string kbPath)
    {
      kbPath = kbPath + "/Installer";
      kbPath.Replace("/", "//");

      // Returns true while the Installer folder under the KB path is missing, that is, before
      // CreateStructure has created it.
      if (!(Directory.Exists(kbPath)))
        return true;
      else
        return false;
    }

    /// <summary>
    /// Este metodo crea la estructura del Installer y copia los archivos que se necesitan para generar los nsis
    /// </summary>
    /// <param name="kbPath"></param>
    /// <returns>Devuelve true</returns>
    public static bool CreateStructure(string kbPath)
    {
      string currentSetup = "";

      // Creates Installer, Installer/Reorgs, Installer/Setups and Installer/Setups/Source in that
      // order. CreateDirectory also creates missing parents and does nothing for folders that
      // already exist.
      currentSetup = kbPath + "/Installer";
      currentSetup.Replace("/", "//");
      Directory.CreateDirectory(currentSetup);
      currentSetup = kbPath + "/Installer/Reorgs";
      currentSetup.Replace("/", "//");
      Directory.CreateDirectory(currentSetup);
      currentSetup = kbPath + "/Installer/Setups";
      currentSetup.Replace("/", "//");
      Directory.CreateDirectory(currentSetup);
      currentSetup = kbPath + "/Installer/Setups/Source";
      currentSetup.Replace("/", "//");
      Directory.CreateDirectory(currentSetup);
      StreamWriter sw;
      // The template folder is the default value of this HKLM key. A null result is logged, but
      // the method carries on, so each copy below fails on its own and CopyFile logs it.
      string MasterSetup = ReadRegistryDefaultValue(@"SOFTWARE\SyriVia\PXTools\CSharp Web Installer");

      if (MasterSetup == null)
        OutputWindow.ErrorLine("Could not find Installer Manager registry key, the installer script will not work correctly");
      
      // The template files go into Setups/Source, which is the last folder assigned to
      // currentSetup.
      CopyFile(MasterSetup, currentSetup, "SyriViaServerInstaller.nsi");
      CopyFile(MasterSetup, currentSetup, "License.txt");
      CopyFile(MasterSetup, currentSetup, "Datasource.ini");
      CopyFile(MasterSetup, currentSetup, "aencrypt.exe");
      CopyFile(MasterSetup, currentSetup, "GxClasses.dll");
      CopyFile(MasterSetup, currentSetup, "log4net.dll");
      CopyFile(MasterSetup, currentSetup, "IIS.ini");
      CopyFile(MasterSetup, currentSetup, "IIS2.ini");
      CopyFile(MasterSetup, currentSetup, "CreateWebSite.vbs");
      // CurrentVersion.txt is created or overwritten with 1. The method returns true whatever the
      // copy results were.
      currentSetup = kbPath + "/Installer/CurrentVersion.txt";
      currentSetup.Replace("/", "//");
      sw = File.CreateText(currentSetup);
      sw.WriteLine("1");
      sw.Close();

      return true;
    }


    public static int CountReorgs(string currentPath)
    {
      string reorgText;

      // Reads the first line of Reorgs/CurrentReorg.txt under the given setup folder;
      // CreateReorgDir maintains this counter. A missing file counts as 0. An empty file gives a
      // null line, which Convert.ToInt32 turns into 0, while non-numeric text throws
      // FormatException.
      currentPath += "/Reorgs/CurrentReorg.txt";
      currentPath.Replace("/", "//");

      if (File.Exists(currentPath))
      {
        StreamReader sr;
        sr = File.OpenText(currentPath);
        reorgText = sr.ReadLine();
        sr.Close();
      }
      else
        reorgText = "0";
      
      return Convert.ToInt32(reorgText);
    }


    /// <summary>
    /// Crea un nuevo directorio para alojar el reorg de la nueva version
    /// </summary>
    /// <param name="kbPath"></param>
    /// <returns></returns>
    public static string CreateReorgDir(string kbPath)
    {
      string currentSetup;
      string newDir;
      string reorgText;

      // The counter file sits directly in kbPath, so callers pass the Reorgs folder itself.
      // Example: if CurrentReorg.txt holds 2, it is rewritten as 3 and kbPath/Reorg3 is created
      // and returned. With no file, the first folder created is Reorg1.
      currentSetup = kbPath + "/CurrentReorg.txt";
      currentSetup.Replace("/", "//");

      if (File.Exists(currentSetup))
      {
        StreamReader sr;
        sr = File.OpenText(currentSetup);
        reorgText = sr.ReadLine();
        sr.Close();
      }
      else
        reorgText = "0";
      int currentReorg = Convert.ToInt32(reorgText);
      currentReorg += 1;

      try
      {
        // Delete errors are swallowed; File.CreateText below overwrites an existing file anyway.
        File.Delete(currentSetup);
      }
      catch
      { ; }

      StreamWriter Sw;
      Sw = File.CreateText(currentSetup);
      Sw.WriteLine(currentReorg.ToString());
      Sw.Close();

      currentSetup = kbPath + "/Reorg" + currentReorg.ToString();
      currentSetup.Replace("/", "//");
      Directory.CreateDirectory(currentSetup);

      newDir = currentSetup;

      return newDir;
    }


    /// <summary>
    /// copia los archivos necesarios para reorganizar la kb en destino en el directorio del reorg
    /// </summary>
    /// <param name="kbpath">directorio del kb a setupear</param>
    /// <param name="currentReorg">Directorion del reorg a copiar los archivos</param>
    /// <returns></returns>
    public static bool CopyReorgFiles(string kbPath, string currentReorg)
    {
      kbPath.Replace("/", "//");

      try
      {
        // File.Copy does not overwrite, so a reorg folder that already holds any of these files
        // throws. The first failure is logged, the remaining files are skipped and the method
        // returns false.
        File.Copy(kbPath + "//client.exe.config", currentReorg + "//client.exe.config");
        File.Copy(kbPath + "//GxClasses.dll", currentReorg + "//GxClasses.dll");
        File.Copy(kbPath + "//log4net.dll", currentReorg + "//log4net.dll");
        // The trailing separator is required because CopyWildCardFiles appends file names
        // directly. Its return value is not checked here.
        CopyWildCardFiles(kbPath, currentReorg + "//", "messages.*.dll");
        File.Copy(kbPath + "//Reor.exe", currentReorg + "//Reor.exe");
        File.Copy(kbPath + "//Reorganization.dll", currentReorg + "//Reorganization.dll");
        // An empty reorgpgm.gen file is created next to Reor.exe.
        File.Create(currentReorg + "//reorgpgm.gen").Close();
        return true;
      }
      catch (Exception e)
      {
        OutputWindow.ErrorLine(e.ToString());
        return false;
      }
    }

    /// <summary>
    /// Esta funcion copia todos los archivos que cumplen con un wildcard de una carpeta a otra
    /// 
    /// </summary>
    /// <param name="auxKbPath"></param>
    /// <param name="currentSetup"></param>
    /// <param name="wildcard"></param>
    public static bool CopyWildCardFiles(string auxKbPath, string currentSetup, string wildcard)
    {
      // A null category makes IsTargetFile accept every matching file.
      return CopyWildCardFiles(auxKbPath, currentSetup, wildcard, null);
    }


    /// <summary>
    /// Esta funcion tambien copia los archivos que cumplan con una wildcard solo que verifica que esten o no dentro de una determinada categoria de la KB
    /// </summary>
    /// <param name="auxKbPath"></param>
    /// <param name="currentSetup"></param>
    /// <param name="wildcard"></param>
    /// <param name="kbTargetCategory"></param>
    public static bool CopyWildCardFiles(string auxKbPath, string currentSetup, string wildcard, KBCategory kbTargetCategory)
    {
      try
      {
        // GetFiles returns full paths. A missing source folder throws, and the method reports it
        // as false.
        string[] Files = Directory.GetFiles(auxKbPath, wildcard);

        foreach (string file in Files)
        {
          // The file name is the last segment of the full path that GetFiles returns, split at
          // either separator.
          string[] PathSegments = file.Split(@"\/".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
          string TrueFileName = PathSegments[PathSegments.Length - 1];
          // currentSetup must end with a separator, because the file name is appended to it
          // directly.
          string destFileName = currentSetup + TrueFileName;

          if (IsTargetFile(TrueFileName, kbTargetCategory, true))
          {
            OutputWindow.WriteLine("copying >> " + TrueFileName + " >> " + destFileName);
            // File.Copy does not overwrite. An existing destination file throws, which ends the
            // loop, logs the error and returns false; files copied before that point stay copied.
            File.Copy(file, destFileName);
          }
        }

        return true;
      }
      catch (Exception e)
      {
        OutputWindow.ErrorLine(e.ToString());
        return false;
      }
    }


    /// <summary>
    /// Indica si un archivo es el candidato a ser copiado iterando por las categorias
    /// </summary>
    /// <param name="file"></param>
    /// <param name="kbTargetCategory"></param>
    /// <returns></returns>
    private static bool IsTargetFile(string fileCompleteName, KBCategory kbTargetCategory, bool includeIfNotFoundInKB)
    {
      // With no category, every file is included. Otherwise a file is excluded only when matching
      // KB objects are found, at least one of them has categories, and none of them has the target
      // category. A file is also excluded when nothing matches and includeIfNotFoundInKB is false.
      bool include = true;
      if (kbTargetCategory != null)
      {
        include = false;

        // The object name is the part of the file name before the first dot, lower-cased. The name
        // must contain a dot: IndexOf returns -1 otherwise, and Substring throws.
        int i = fileCompleteName.IndexOf(".");
        string fileName = fileCompleteName.Substring(0, i).ToLower();

        System.Collections.Generic.IEnumerable<KBObject> ienumObjects = UIServices.KB.CurrentModel.Objects.GetAll(fileName);
        System.Collections.Generic.List<KBObject> objects = new System.Collections.Generic.List<KBObject>(ienumObjects);

        // A leading "a" also matches the object named without it. For example, acustomer.js is
        // looked up both as acustomer and as customer.
        if (fileName.ToLower().StartsWith("a"))
        {
          System.Collections.Generic.IEnumerable<KBObject> ienumObjects2 = UIServices.KB.CurrentModel.Objects.GetAll(fileName.Substring(1));
          foreach (KBObject obj in ienumObjects2)
          {
            objects.Add(obj);
          }
        }

        bool FoundInList = false;
        bool ObjhasCategories = false;
        if (objects != null)
        {
          foreach (KBObject obj in objects)
          {
            FoundInList = true;

            if (obj.Categories != null)
            {
              int j = 0;
              foreach (Entity cat in obj.Categories)
              {
                ObjhasCategories = true;
                j += 1;

                // Categories are compared by key. The break leaves only the current object's
                // category loop; the loop over objects keeps running.
                if (cat.Key == kbTargetCategory.Key)
                {
                  include = true;
                  break;
                }
              }
            }
          }

          if (!(include))
          {
            // Objects found in the KB that have no categories at all are always included.
            if ((FoundInList) && (!ObjhasCategories))
            {
              OutputWindow.WriteLine("File found in KB without any Category " + fileName + "...included");
              include = true;
            }
          }
        }
        // Files with no matching KB object are kept only when includeIfNotFoundInKB is set, and
        // both callers in this class set it.
        if (!(include) && !(FoundInList))
        {
          if (includeIfNotFoundInKB)
          {
            OutputWindow.WriteLine("File not found in KB " + fileName + "...included");
            include = true;
          }
        }
      }
      return include;
    }

    public static bool CopyFile(string auxKbPath, string currentSetup, string file)
    {
      // The source and destination paths are the folder, then "//", then the file name. File.Copy
      // does not overwrite, so an existing destination file or a missing source file is logged and
      // returns false.
      string destFileName = currentSetup + "//" + file;
      string sourceFileName = auxKbPath + "//" + file;
      try
      {
        OutputWindow.WriteLine("copying >> " + file + " >> " + destFileName);
        File.Copy(sourceFileName, destFileName);
        return true;
      }
      catch(Exception e)
      {
        OutputWindow.ErrorLine(e.ToString());
        return false;
      }
    }


    private static void CopyAll(DirectoryInfo source, DirectoryInfo target)
    {
      CopyAll(source, target, null);
    }

    private static void CopyAll(DirectoryInfo source, DirectoryInfo target, KBCategory kbCategory)
    {
      // Check if the target directory exists, if not, create it.
      if (!(Directory.Exists(target.FullName)))
        Directory.CreateDirectory(target.FullName);

      // Copy each file into it’s new directory.
      foreach (FileInfo fi in source.GetFiles())
      {
        // Only files go through the category filter. CopyTo with true overwrites existing
        // destination files.
        if (IsTargetFile ( fi.Name, kbCategory, true))
        {
          OutputWindow.WriteLine("copying >> " + fi.Name + " >> " + target.FullName);
          fi.CopyTo(Path.Combine(target.ToString(), fi.Name), true);
        }
      }

      // Copy each subdirectory using recursion.
      foreach (DirectoryInfo diSourceSubDir in source.GetDirectories())
      {
        DirectoryInfo nextTargetSubDir = target.CreateSubdirectory(diSourceSubDir.Name);
        // Subdirectories recurse through the two-argument overload, so the category filter applies
        // only to files directly inside source.
        CopyAll(diSourceSubDir, nextTargetSubDir);
      }
    }

    public static bool CopyDir(string auxKbPath, string currentSetup, string Dir)
    {
      return CopyDir(auxKbPath, currentSetup, Dir, null);
    }

    public static bool CopyDir(string auxKbPath, string currentSetup, string Dir, KBCategory kbCategory)
    {
      DirectoryInfo source, target;

      // Dir is appended to both roots, so the folder keeps its name under currentSetup. The method
      // always returns true; errors from CopyAll, such as a missing source folder, propagate to
      // the caller.
      source = new DirectoryInfo(auxKbPath + "//" + Dir);
      target = new DirectoryInfo(currentSetup + "//" + Dir);
      CopyAll(source, target, kbCategory);

      return true;
    }


    public static bool CopyWebFiles     (string kbPath, string currentSetup, string targetApplication, KBModel model)
    {
      string auxKbPath;
      // The category named by targetApplication filters only the root *.js files and the files
      // directly inside bin. Every other root file type and every other subfolder is copied
      // unfiltered.
      KBCategory kbTargetCategory = KBCategory.Get(model, targetApplication);
      
      auxKbPath = kbPath + "/web";

      try
      {
        // Failing to create the destination web folder is the only error that returns false. The
        // results of the copies below are not checked.
        Directory.CreateDirectory(currentSetup + "//web");
      }
      catch (Exception e)
      {
        OutputWindow.ErrorLine(e.ToString());
        return false;
      }

      OutputWindow.WriteLine("Copying files start.");

      OutputWindow.WriteLine("Copying files in root directory");

      // The trailing slash is needed because CopyWildCardFiles appends file names directly.
      CopyWildCardFiles(auxKbPath, currentSetup + "/web/", "*.js", kbTargetCategory);
      CopyWildCardFiles(auxKbPath, currentSetup + "/web/", "*.css");
      CopyWildCardFiles(auxKbPath, currentSetup + "/web/", "*.ico");
      CopyWildCardFiles(auxKbPath, currentSetup + "/web/", "*.gif");
      CopyWildCardFiles(auxKbPath, currentSetup + "/web/", "*.jpg");
      CopyWildCardFiles(auxKbPath, currentSetup + "/web/", "*.png");

      CopyFile         (auxKbPath, currentSetup + "//web", "VirtualDir.exe");
      CopyFile         (auxKbPath, currentSetup + "//web", "Images.txt");
      CopyFile         (auxKbPath, currentSetup + "//web", "prgs.xsl");
      CopyFile         (auxKbPath, currentSetup + "//web", "web.config");
      CopyFile         (auxKbPath, currentSetup + "//web", "execute.xml");

      OutputWindow.WriteLine("Copying files in bin directory");
					      
      CopyDir          (auxKbPath, currentSetup + "//web", @"bin", kbTargetCategory);

      string[] Dirs = Directory.GetDirectories(auxKbPath);

      foreach (string folder in Dirs)
      {
        // The folder name is the text after the last separator. bin is skipped because it was
        // already copied above with the category filter.
        string carpeta = folder.Substring(folder.LastIndexOfAny(@"\/".ToCharArray()) + 1);

        if (carpeta.ToLower() != "bin")
        {
          OutputWindow.WriteLine("Copying files in " + carpeta + " directory");
          CopyDir(auxKbPath, currentSetup + "//web", carpeta);
        }
      }

      OutputWindow.WriteLine("Copying files end.");

      return true;
    }

    /// <summary>
    /// Indica si hay algun reorg guardado
    /// </summary>
    /// <param name="kbPath"></param>
    /// <returns></returns>
    public static bool AnySavedReorg(string kbPath)
    {
      // CurrentReorg.txt exists in Installer/Reorgs once CreateReorgDir has been called on that
      // folder.
      string savedReorgTxt = kbPath + "/Installer/Reorgs/CurrentReorg.txt";
      savedReorgTxt.Replace("/", "//");

      return File.Exists(savedReorgTxt);
    }

    /// <summary>
    /// Genera el fuente del nsi
    /// </summary>
    /// <param name="masterSetup"></param>
    /// <param name="currentSetup"></param>
    /// <param name="kbName"></param>
    /// <param name="modelo"></param>
    public static void MakeNsisSource(string masterSetup, string currentSetup, string kbName, GxModel modelo)
    {
      // connCount numbers the data stores from 1. It links each emitted LangString and Page line
      // to the UsernamePasswordPageN and ValidateN functions appended after the template.
      int connCount = 0;
      
      // reorgCount is read from currentSetup/Reorgs/CurrentReorg.txt and decides whether the reorg
      // config and execution steps are emitted.
      int reorgCount = CountReorgs(currentSetup);

      // These copies go into currentSetup. The copied .nsi file is overwritten at the end by the
      // generated script.
      CopyFile ( masterSetup, currentSetup, "SyriViaServerInstaller.nsi");
      CopyFile ( masterSetup, currentSetup, "License.txt");
      CopyFile ( masterSetup, currentSetup, "Datasource.ini");
      CopyFile ( masterSetup, currentSetup, "aencrypt.exe");
      CopyFile ( masterSetup, currentSetup, "GxClasses.dll");
      CopyFile ( masterSetup, currentSetup, "log4net.dll" );            
      CopyFile ( masterSetup, currentSetup, "IIS.ini");
      CopyFile ( masterSetup, currentSetup, "IIS2.ini");
      CopyFile ( masterSetup, currentSetup, "CreateWebSite.vbs");          
     /////////////////////////////////////////////// terminamos de copiar al nuevo installer

      System.Text.StringBuilder newNsiContent = new System.Text.StringBuilder();

      string auxCadena = "";

      // The template is read from masterSetup, not from the copy just made.
      string[] lines = File.ReadAllLines(masterSetup + "/SyriViaServerInstaller.nsi");

      foreach (string line in lines)
      {
        // The tests run in order, so each line is handled by the first one it matches.
        if (line.Contains("SyriViaServerInstaller"))
        {
          auxCadena = line.Replace("SyriViaServerInstaller", kbName);
          newNsiContent.Append(auxCadena + "\r\n");
        }

        else if (line.Contains(";DataSourceConfigurationsection"))
        {
          // The marker line itself is dropped and replaced by one LangString line and one Page
          // line per data store, in DataStores order.
          foreach (GxDataStore cnn in modelo.DataStores)
          {                        
            connCount++;

            newNsiContent.Append("LangString USERPASS_SUBTITLE" + connCount.ToString().Trim() + " ${LANG_ENGLISH} \"" + cnn.ToString().Trim() + "\"\r\n");
            newNsiContent.Append("Page custom UsernamePasswordPage" + connCount.ToString().Trim() + " Validate" + connCount.ToString().Trim() + " \r\n");
          }
        }
        else if (line.Contains(";ReorgsShortCuts"))
        {
          // Only the marker text is replaced, so the rest of the line is kept.
          auxCadena = line.Replace(";ReorgsShortCuts", @"CreateShortCut $SMPROGRAMS\$ICONS_GROUP\Reorgs.lnk $INSTDIR\Reorganizations");
          newNsiContent.Append(auxCadena + "\r\n");
        }
        else
            {
          newNsiContent.Append(line + "\r\n");
        }
      } 
      // With no data stores nothing is appended, so the script gets no connection pages.
      if (connCount > 0)
      {
        for (int actualConn = 1; actualConn <= connCount; actualConn++)
        {
          newNsiContent.Append("\r\n");

          newNsiContent.Append("# CUSTOM PAGE.\r\n");
          newNsiContent.Append("# =========================================================================\r\n");
          newNsiContent.Append("# Get the Username and Password.\r\n");
          newNsiContent.Append("Function UsernamePasswordPage" + actualConn.ToString().Trim() + "\r\n");          
          newNsiContent.Append(@"!insertmacro MUI_HEADER_TEXT ""$(USERPASS_TITLE)"" ""$(USERPASS_SUBTITLE" + actualConn.ToString().Trim() + @")"" " + "\r\n");
          newNsiContent.Append("# Display the page.\r\n");
          newNsiContent.Append(@"InstallOptions::dialog $PLUGINSDIR\Datasource.ini" + "\r\n");
          newNsiContent.Append("# Get the user entered values.\r\n");
          newNsiContent.Append("FunctionEnd\r\n");
          newNsiContent.Append("\r\n");

          newNsiContent.Append("Function Validate" + actualConn.ToString().Trim() + "\r\n");
          newNsiContent.Append(@"ReadINIStr $R0 ""$PLUGINSDIR\Datasource.ini"" ""Field 6"" ""State""" + "\r\n");
          newNsiContent.Append(@"ReadINIStr $R1 ""$PLUGINSDIR\Datasource.ini"" ""Field 7"" ""State""" + "\r\n");
          newNsiContent.Append(@"ReadINIStr $R2 ""$PLUGINSDIR\Datasource.ini"" ""Field 8"" ""State""" + "\r\n");
          newNsiContent.Append(@"ReadINIStr $R3 ""$PLUGINSDIR\Datasource.ini"" ""Field 9"" ""State""" + "\r\n");
          // NSIS StrCmp falls through to the message and Abort when the field is empty, and jumps
          // 3 lines ahead otherwise. The messages show that fields 6 to 9 hold server, database,
          // user and password.
          newNsiContent.Append(@"StrCmp $R0 """" 0 +3" + "\r\n");
          newNsiContent.Append(@"MessageBox MB_ICONEXCLAMATION|MB_OK ""Please enter the server name.""" + "\r\n");
          newNsiContent.Append(@"Abort" + "\r\n");
          newNsiContent.Append(@"StrCmp $R1  """" 0 +3" + "\r\n");
          newNsiContent.Append(@"MessageBox MB_ICONEXCLAMATION|MB_OK ""Please enter the database name.""" + "\r\n");
          newNsiContent.Append(@"Abort" + "\r\n");
          newNsiContent.Append(@"StrCmp $R2 """" 0 +3" + "\r\n");
          newNsiContent.Append(@"MessageBox MB_ICONEXCLAMATION|MB_OK ""Please enter the database user.""" + "\r\n");
          newNsiContent.Append(@"Abort" + "\r\n");
          newNsiContent.Append(@"StrCmp $R3  """" 0 +3" + "\r\n");
          newNsiContent.Append(@"MessageBox MB_ICONEXCLAMATION|MB_OK ""Please enter the database password.""" + "\r\n");
          newNsiContent.Append(@"Abort" + "\r\n");


          // The first data store maps to Connection-Default-DBMS, and store N maps to
          // Connection-DataStore(N-1). For example, with three stores Validate2 uses DataStore1
          // and Validate3 uses DataStore2.
          if (actualConn == 1)
          {
            newNsiContent.Append(@" ExecWait '$INSTDIR\aencrypt.exe $R0  $R1 $R2 $R3 ""$INSTDIR\web.config"" ""$INSTDIR\webTEST.config""  Connection-Default-DBMS ' " + "\r\n");
            if (reorgCount > 0)
            {
              // aencrypt writes the result for Reorg1's config to a .tmp file, which is then
              // copied over client.exe.config in every reorg folder.
              newNsiContent.Append(@" ExecWait '$INSTDIR\aencrypt.exe $R0  $R1 $R2 $R3 ""$INSTDIR\Reorganizations\Reorg1\client.exe.config"" ""$INSTDIR\Reorganizations\Reorg1\client.exe.config.tmp"" Connection-Default-DBMS ' " + "\r\n");
            }
          }
          else
          {
            int i = 0;
            i = actualConn - 1;
            newNsiContent.Append(@" ExecWait '$INSTDIR\aencrypt.exe $R0  $R1 $R2 $R3 ""$INSTDIR\web.config"" ""$INSTDIR\webTEST.config""  Connection-DataStore" + i.ToString().Trim() + @" ' " + "\r\n");
            if (reorgCount > 0)
            {
              newNsiContent.Append(@" ExecWait '$INSTDIR\aencrypt.exe $R0  $R1 $R2 $R3 ""$INSTDIR\Reorganizations\Reorg1\client.exe.config"" ""$INSTDIR\Reorganizations\Reorg1\client.exe.config.tmp""  Connection-DataStore" + i.ToString().Trim() + @" ' " + "\r\n");
            }
          }
            // After each connection's aencrypt run, webTEST.config is copied over web.config.
            newNsiContent.Append(@" CopyFiles $INSTDIR\webTEST.config  $INSTDIR\web.config  " + "\r\n");

            if (reorgCount > 0)
            {
              for (int j = 1; j <= reorgCount; j++)
              {
                newNsiContent.Append(@" CopyFiles $INSTDIR\Reorganizations\Reorg1\client.exe.config.tmp  $INSTDIR\Reorganizations\Reorg" + j.ToString().Trim() + @"\client.exe.config  " + "\r\n");
              }
              // Only the last Validate function gets the prompt that runs Reor.exe in each folder
              // from Reorg1 to ReorgN. It is placed before that function's FunctionEnd, so it
              // comes after every connection has been entered.
              if (actualConn == connCount)
              {
                newNsiContent.Append("\r\n");
                newNsiContent.Append("; Executin reorgs section \r\n");
                newNsiContent.Append(@"MessageBox MB_YESNO 'Do you want to execute the reorganizations?' /SD IDYES IDNO endReorgsExe " + "\r\n");
                for (int j = 1; j <= reorgCount; j++)
                {
                  newNsiContent.Append(@"SetOutPath  '$INSTDIR\Reorganizations\Reorg" + j.ToString().Trim() +@"' " + "\r\n");
                  newNsiContent.Append(@"ExecWait '$INSTDIR\Reorganizations\Reorg" + j.ToString().Trim() + @"\Reor.exe' " + "\r\n");
                }
                newNsiContent.Append("Goto endReorgsExe\r\n");

                newNsiContent.Append("endReorgsExe:\r\n");

                newNsiContent.Append("\r\n");
              }
            }

          newNsiContent.Append("FunctionEnd \r\n");
        }
        }        

        // Overwrites the template copy in currentSetup with the generated script.
        System.IO.File.WriteAllText        (currentSetup + "/SyriViaServerInstaller.nsi", newNsiContent.ToString());

    }

    public static void DoNsis(string masterSetup, string currentSetup)
    {
      // The NSIS folder is the default value of HKLM\SOFTWARE\NSIS. makensisw.exe is started with
      // the quoted script path, and the method does not wait for it to finish.
      string NsisPath = ReadRegistryDefaultValue(@"SOFTWARE\NSIS");

      if (NsisPath == null)
      {
        OutputWindow.ErrorLine("Could not find NSIS compiler registry key, Aborting");
        return;
      }
      NsisPath += "/makensisw.exe";
      System.Diagnostics.Process nsisProcess = new System.Diagnostics.Process();

      nsisProcess.EnableRaisingEvents = false;
      nsisProcess.StartInfo.FileName = NsisPath;
      nsisProcess.StartInfo.Arguments = '"' + currentSetup + "/SyriViaServerInstaller.nsi" + '"';
      nsisProcess.Start();
    }

    /// <summary>
    /// Lee el valor de una clave del registro
    /// </summary>
    /// <param name="KeyName"></param>
    /// <param name="PropertyName"></param>
    /// <returns></returns>
    private static string ReadRegistryKeyValue(string KeyName, string PropertyName)
    {
      RegistryKey MasterKey = Registry.LocalMachine.OpenSubKey(KeyName);
      
      if (MasterKey == null)
        return null;
      
      try
      {
        // The property name is upper-cased before the lookup. A non-string value fails the cast
        // and returns null, just as a missing key does.
        return (string)(MasterKey.GetValue(PropertyName.ToUpper()));
      }
      catch
      {
        return null;
      }
    }

    /// <summary>
    /// Lee el valor "por defecto" de una clave del registro (los "default" en regedit tienen "" como valor del propertyname)
    /// </summary>
    /// <param name="KeyName"></param>
    /// <returns></returns>
    private static string ReadRegistryDefaultValue(string KeyName)
    {
      RegistryKey MasterKey = Registry.LocalMachine.OpenSubKey(KeyName);
      
      if (MasterKey == null)
        return null;
      
      try
      {
        // An unset default value returns null.
        return (string)(MasterKey.GetValue(""));

      }
      catch
      {
        return null;
      }
    }

    public static void IncreaseSetupVersion(string kbPath)
    {
      StreamWriter Sw;
      //Me doy una idea de cual fue la ultima version existente
      int currentSetup;
      string setupText;
      // A missing counter counts as 0, so the first call writes 1; for example, 4 becomes 5.
      // Installer/Setups must already exist, as CreateStructure makes it, or CreateText throws.
      kbPath = kbPath + @"/Installer/Setups/CurrentSetup.txt";
      kbPath.Replace("/", "//");

      if (File.Exists(kbPath))
      {
        StreamReader sr;
        sr = File.OpenText(kbPath);
        setupText = sr.ReadLine();
        sr.Close();
      }
      else
        setupText = "0";

      currentSetup = Convert.ToInt32(setupText);
      currentSetup++;
      // File.Delete does not throw when the file is missing.
      File.Delete(kbPath);

      Sw = File.CreateText(kbPath);
      Sw.WriteLine(currentSetup.ToString());
      Sw.Close();
    }

    public static string TargetPath( string kbPath, string targetApplicationDirectory)
    {
      string newPath;
      StreamReader sr;
      // The default of 1 matches the first value IncreaseSetupVersion writes, so both agree on
      // Setup1 before any increment.
      string currentSetup = "1";

      /*Buscamos en el registro del file de setup la version actual*/
      newPath = kbPath + @"/Installer/Setups/CurrentSetup.txt";
      newPath.Replace("/", "//");

      if (File.Exists(newPath))
      {
        sr = File.OpenText(newPath);
        currentSetup = sr.ReadLine();
        sr.Close();
      }

      int currentSetupInt = Convert.ToInt32(currentSetup);
      // Example: target Web with counter 3 gives kbPath/Installer/Setups/Web/Setup3, and an empty
      // target gives kbPath/Installer/Setups/Setup3. The folder is created and its path returned.
      newPath = kbPath + @"/Installer/Setups/" + targetApplicationDirectory + (targetApplicationDirectory == string.Empty ? "" : @"/") + "Setup" + currentSetupInt;

      string End = newPath;
      newPath.Replace("/", "//");
      Directory.CreateDirectory(newPath);
      return End;
    }

    public static string LastReorg(string kbPath, string targetApplicationDirectory)
    {
      string newPath;

      newPath = TargetPath( kbPath, targetApplicationDirectory);     
      // Each call adds a numbered Reorg folder under the current setup's Reorgs folder and fills
      // it with the runtime files from web/bin. The method returns the setup folder, not the new
      // reorg folder.
      Directory.CreateDirectory(newPath + "/Reorgs");
      string  newDir = CreateReorgDir(newPath + "/Reorgs");   
      CopyReorgFiles( kbPath + "/web/bin", newDir);

      return newPath;
    }

    public static string CommitReorg(string kbPath, string targetApplicationDirectory, bool ReallyCommit)
    {
      string newPath, FilePath;

      ///Debemos crear el path.
      newPath = TargetPath(kbPath, targetApplicationDirectory);
      newPath.Replace("/", "//");

      //Esto crea el directorio de salida en caso de que no exista
      Directory.CreateDirectory(newPath);

      // Committing moves the KB's pending Installer/Reorgs folder into the setup folder and then
      // recreates it empty. Directory.Move throws if the setup folder already has a Reorgs folder.
      if (ReallyCommit)
      {
        FilePath = kbPath + "/Installer/Reorgs";
        FilePath.Replace("/", "//");

        ///muevo toda la carpetas de reorgs de destino para archivarla
        Directory.Move(FilePath, newPath + "//Reorgs");        
        ///Vuelvo a crear la carpeta de reorgs para que nunca falte
        FilePath = kbPath + "/Installer/Reorgs";
        FilePath.Replace("/", "//");
        Directory.CreateDirectory(FilePath);
      }
      else
      {
        // Without a commit, the pending reorgs are copied, overwriting existing files, and stay in
        // place for the next setup.
        FilePath = kbPath + "/Installer";
        FilePath.Replace("/", "//");
        CopyDir( FilePath, newPath, @"//Reorgs");        
      }

      return newPath;
    }
  }
}
