/*
 * Fluent e-mail builder: each Add method returns the interface, so recipients and attachments can
 * be chained before Send, which returns an int.
 */
namespace QuariZo.Shared.Services.Messages
{
    public interface IEmailService
    {

        public IEmailService AddRecipientTo(string email);

        public IEmailService AddRecipientCC(string email);

        public IEmailService AddRecipientBCC(string email);

        public IEmailService AddAttachment(string attchFileName);

        public int Send(string subject, string body);
    }
}
