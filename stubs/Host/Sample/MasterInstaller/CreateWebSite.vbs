' Placeholder for the script that creates the IIS web site of the application.
WScript.Echo "CreateWebSite"
