// Plain text mail body.
public class StandardMail : MailBodyOption
{
	public void ShowMail(string body)
	{
		ShowBody(body);
	}
}
