; Master script of the web application's setup. The InstallerManager package copies it into each setup folder and
; edits it there: the installer's name lines get the environment's name, the data source marker below becomes one
; data source page per data store, and the shortcut marker in the section the shortcut to the reorganizations.
; The setup folder holds web\ (the application), Reorgs\ (the reorganizations, when there are any) and these files.
Unicode true
!include "MUI2.nsh"

Name "SyriViaServerInstaller"
OutFile "SyriViaServerInstaller.exe"
InstallDir "$PROGRAMFILES\SyriViaServerInstaller"
RequestExecutionLevel admin

Var ICONS_GROUP

!insertmacro MUI_PAGE_LICENSE "License.txt"
!insertmacro MUI_PAGE_DIRECTORY
!insertmacro MUI_PAGE_INSTFILES
!insertmacro MUI_LANGUAGE "English"

LangString USERPASS_TITLE ${LANG_ENGLISH} "Data source"
;DataSourceConfigurationsection

Function .onInit
  InitPluginsDir
  File /oname=$PLUGINSDIR\Datasource.ini "Datasource.ini"
FunctionEnd

Section "Web application"
  SetOutPath "$INSTDIR"
  File /r "web\*.*"
  File "aencrypt.exe"
  File "IIS.ini"
  File "IIS2.ini"
  File "CreateWebSite.vbs"
  SetOutPath "$INSTDIR\Reorganizations"
  File /nonfatal /r "Reorgs\*.*"
  StrCpy $ICONS_GROUP "SyriViaServerInstaller"
  CreateDirectory "$SMPROGRAMS\$ICONS_GROUP"
  ;ReorgsShortCuts
  WriteUninstaller "$INSTDIR\Uninstall.exe"
SectionEnd

Section "Uninstall"
  RMDir /r "$INSTDIR"
  RMDir /r "$SMPROGRAMS\SyriViaServerInstaller"
SectionEnd
