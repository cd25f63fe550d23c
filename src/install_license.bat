@echo off
rem Installs the key run-time with its own installer, which lies beside this file.
"%~dp0haspdinst.exe" -i
exit /b %ERRORLEVEL%
