/*
 * Desktop version of the log-sending dialog model. It supplies the WPF save-file dialog and wires
 * the email and save commands to the base handlers. It also locates the log file: first from the
 * first FileAppender on the log4net root logger whose file exists, otherwise from a fixed file
 * under the local application data directory. If neither exists, LogFilePath is left unchanged.
 */
using System;
using System.Linq;
using System.Windows;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Services.Messages;
using QuariZo.Shared.Services.Other;
using QuariZo.Shared.ViewModels;
using Microsoft.Extensions.Logging;
using log4net.Appender;
using log4net.Repository.Hierarchy;
using log4net;
using ICA.NET.IO;
using System.IO;
using ICA.NET.MVVM.WPF;

namespace QuariZo.ViewModels.Dialogs;

public class SendLogVM : SendLogVMBase
{
    private readonly ILogger<SendLogVM> _log;
    public SendLogVM(ILogger<SendLogVMBase> logger, IMsgDialog dialog, IEmailService emailService, ILocProv locProv, NCConfigManager configManager, HelpDeskArchiveFactory helpDeskArchiveCreationService, ILogger<SendLogVM> log)
        : base(logger, dialog, emailService, locProv, configManager, helpDeskArchiveCreationService)
    {
        _log = log;
    }

    protected override string ShowSaveFileDialog()
    {
        // The suggested file name ends in a local timestamp in yyyyMMddHHmmss form, digits only.
        Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog
        {
            Filter = Hd.SaveFileDialogFilter.Value,
            FileName = $"IxraLio log {DateTime.Now:yyyyMMddHHmmss}"
        };

        // ShowDialog returns a nullable bool, and both null and false are treated as cancelled,
        // which gives a null path.
        if (!(sfd.ShowDialog() ?? false))
            return null;

        return sfd.FileName;
    }

    protected override void InitCommands()
    {
            SendToEmailCommand = new GenericCommandAsync(SendLogToEmailAsync);
            SaveToFileCommand = new GenericCommandAsync(SaveLogToFileAsync);
        }

    protected override void TrySetLogFilePath()
    {
        // first try to get log file path from log4net repository
        try
        {
            // The cast throws when the repository is not a log4net Hierarchy. The catch below
            // turns that into a warning and the fallback path is used.
            var root = ((Hierarchy)LogManager.GetRepository()).Root;
            var fileAppender = root.Appenders.OfType<FileAppender>().FirstOrDefault();
            if (fileAppender != null && File.Exists(fileAppender.File))
            {
                LogFilePath = fileAppender.File;
                return;
            }
        }
        catch (Exception ex)
        {
            _log.LogWarning(ex, "Failed to set log file path from log4net configuration. Default program path will be used.");
        }


        var sLocalDirectory = ICA.NET.IO.IcaDirectory.GetLocalAppDataDirectory();

        if (!Directory.Exists(sLocalDirectory))
            return;

        // The relative path is appended with no separator, so it forms a valid path only when the
        // returned directory ends with a separator.
        sLocalDirectory += "ICA\\QuariZo\\IxraLio.log";

        if (!File.Exists(sLocalDirectory))
            return;

        LogFilePath = sLocalDirectory;
    }

}
