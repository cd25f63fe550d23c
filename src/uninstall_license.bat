@echo off
rem Removes the key run-time with its own installer, which lies beside this file.
"%~dp0haspdinst.exe" -r
exit /b %ERRORLEVEL%
