/*
 * Recipients and attachments pile up in two lists through Add calls that return the same instance,
 * so calls can be chained. Send copies them into unmanaged arrays of MAPI descriptors, hangs those
 * arrays on a MapiMessage and calls MAPISendMail. A finally block then frees the arrays and
 * empties both lists. Everything added between two Send calls therefore belongs to one message.
 */
using QuariZo.Shared.Services.Messages;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace QuariZo.Services.Messages
{
    /// <summary>
    /// Hands the message to the user's default mail client through Simple MAPI (mapi32.dll), which
    /// shows its own compose window before anything is sent. Windows only. Recipients and
    /// attachments are cleared after each Send.
    /// </summary>
    public class EmailService : IEmailService
    {
        /// <summary>
        /// Values written to ulRecipClass. AddRecipientTo, AddRecipientCC and AddRecipientBCC pass
        /// these through AddRecipient.
        /// </summary>
        private const int MAPI_TO = 1;
        private const int MAPI_CC = 2;
        private const int MAPI_BCC = 3;

        /// <summary>
        /// Send ORs these into flags 0x9. The client may ask the user to log on and must show its
        /// compose dialog rather than send silently.
        /// </summary>
        private const int MAPI_LOGON_UI = 0x00000001;
        private const int MAPI_DIALOG = 0x00000008;

        /// <summary>
        /// The only MAPISendMail results Send returns; every other code throws.
        /// </summary>
        private const int SUCCESS_SUCCESS = 0;
        private const int MAPI_USER_ABORT = 1;

        /// <summary>
        /// A list keeps the order of the calls and keeps duplicates, so adding one address twice
        /// gives two recipients.
        /// </summary>
        private readonly List<(int RecipClass, string Email)> _recipients = new();
        private readonly List<string> _attachments = new();

        public IEmailService AddRecipientTo(string email) => AddRecipient(MAPI_TO, email);

        public IEmailService AddRecipientCC(string email) => AddRecipient(MAPI_CC, email);

        public IEmailService AddRecipientBCC(string email) => AddRecipient(MAPI_BCC, email);

        public IEmailService AddAttachment(string attchFileName)
        {
            _attachments.Add(attchFileName);
            return this;
        }

        /// <summary>
        /// Returns the MAPISendMail result: 0 when the client accepted the message, 1 when the user
        /// closed the compose window. Any other result throws MailServiceException.
        /// </summary>
        public int Send(string subject, string body)
        {
            var message = new MapiMessage { lpszSubject = subject, lpszNoteText = body };
            // Marshalled sizes used as the stride in the unmanaged arrays. For example, recipient
            // 2 is written at lpRecips + 2 * recipSize.
            int recipSize = Marshal.SizeOf<MapiRecipDesc>();
            int fileSize = Marshal.SizeOf<MapiFileDesc>();
            try
            {
                if (_recipients.Count > 0)
                {
                    message.nRecipCount = _recipients.Count;
                    // One block holds every descriptor. StructureToPtr gets fDeleteOld false
                    // because the fresh block holds no earlier strings to free.
                    message.lpRecips = Marshal.AllocHGlobal(recipSize * _recipients.Count);
                    for (int i = 0; i < _recipients.Count; i++)
                    {
                        var recip = new MapiRecipDesc { ulRecipClass = _recipients[i].RecipClass, lpszName = _recipients[i].Email, lpszAddress = "SMTP:" + _recipients[i].Email };
                        Marshal.StructureToPtr(recip, message.lpRecips + i * recipSize, false);
                    }
                }

                if (_attachments.Count > 0)
                {
                    message.nFileCount = _attachments.Count;
                    message.lpFiles = Marshal.AllocHGlobal(fileSize * _attachments.Count);
                    for (int i = 0; i < _attachments.Count; i++)
                    {
                        // An nPosition of -1 keeps the attachment out of the body text. The shown
                        // name is only the file part of the path: "C:\tmp\a.zip" gives "a.zip".
                        var file = new MapiFileDesc { nPosition = -1, lpszPathName = _attachments[i], lpszFileName = Path.GetFileName(_attachments[i]) };
                        Marshal.StructureToPtr(file, message.lpFiles + i * fileSize, false);
                    }
                }

                int result;
                try
                {
                    // With no session handle and no parent window, MAPI logs on for this call
                    // alone.
                    result = MAPISendMail(IntPtr.Zero, IntPtr.Zero, message, MAPI_LOGON_UI | MAPI_DIALOG, 0);
                }
                catch (Exception ex)
                {
                    // mapi32.dll missing or without the entry point: no MAPI mail client is installed.
                    throw new MailServiceException("No MAPI mail client is available - " + ex.Message, ex);
                }

                // For example, a result of 2 throws, and the code is put into the message.
                if (result != SUCCESS_SUCCESS && result != MAPI_USER_ABORT)
                    throw new MailServiceException($"MAPISendMail failed with error {result}");

                return result;
            }
            finally
            {
                // DestroyStructure frees the ANSI strings that StructureToPtr allocated for each
                // descriptor; then the block itself is freed.
                if (message.lpRecips != IntPtr.Zero)
                {
                    for (int i = 0; i < message.nRecipCount; i++)
                        Marshal.DestroyStructure<MapiRecipDesc>(message.lpRecips + i * recipSize);
                    Marshal.FreeHGlobal(message.lpRecips);
                }
                if (message.lpFiles != IntPtr.Zero)
                {
                    for (int i = 0; i < message.nFileCount; i++)
                        Marshal.DestroyStructure<MapiFileDesc>(message.lpFiles + i * fileSize);
                    Marshal.FreeHGlobal(message.lpFiles);
                }
                // This runs in finally, so a Send that throws also leaves the next message empty.
                _recipients.Clear();
                _attachments.Clear();
            }
        }

        /// <summary>
        /// Returns this so the public Add methods can be chained.
        /// </summary>
        private IEmailService AddRecipient(int recipClass, string email)
        {
            _recipients.Add((recipClass, email));
            return this;
        }

        /// <summary>
        /// Strings are marshalled as ANSI, matching the CharSet of the descriptor classes below.
        /// </summary>
        [DllImport("mapi32.dll", CharSet = CharSet.Ansi)]
        private static extern int MAPISendMail(IntPtr lhSession, IntPtr ulUIParam, MapiMessage lpMessage, int flFlags, int ulReserved);

        /// <summary>
        /// A class with a sequential layout, passed by value, reaches MAPISendMail as a pointer to
        /// the structure. Its field order must stay as declared for the native side to read it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiMessage
        {
            public int ulReserved;
            public string lpszSubject;
            public string lpszNoteText;
            public string lpszMessageType;
            public string lpszDateReceived;
            public string lpszConversationID;
            public int flFlags;
            public IntPtr lpOriginator;
            public int nRecipCount;
            public IntPtr lpRecips;
            public int nFileCount;
            public IntPtr lpFiles;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiRecipDesc
        {
            public int ulReserved;
            public int ulRecipClass;
            public string lpszName;
            public string lpszAddress;
            public int ulEIDSize;
            public IntPtr lpEntryID;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiFileDesc
        {
            public int ulReserved;
            public int flFlags;
            public int nPosition;
            public string lpszPathName;
            public string lpszFileName;
            public IntPtr lpFileType;
        }
    }
}
