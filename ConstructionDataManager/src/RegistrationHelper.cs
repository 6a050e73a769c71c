using System;
using System.Web;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic;

namespace ConstructionDataManager
{	
	[ComVisible(false)]
	public class RegistrationHelper	
	{
		public const string registrationPage = "http://www.registration-site.example/forms/register.htm";
		public const string registrationPage2 = "http://www.registration-site.example/forms/register2.htm";
		
		public static string GetRegistrationPage(string articleNumber, string serialNumber)
		{
			return "http://www.registration-site.example/forms/register.htm?article=" + articleNumber + "&serial=" + serialNumber;
		}

		public static string GetRegistrationPage2(RegistrationSettings registrationSettings)
		{

			return  "http://www.registration-site.example/forms/register2.htm?article=" + HttpUtility.UrlEncode(registrationSettings.ArticleNumber) +
				"&serial=" + HttpUtility.UrlEncode(registrationSettings.SerialNumber) +
				"&first_name=" + HttpUtility.UrlEncode(registrationSettings.FirstName) +
				"&last_name=" + HttpUtility.UrlEncode(registrationSettings.LastName) +
				"&email=" + HttpUtility.UrlEncode(registrationSettings.Email) +
				"&company=" + HttpUtility.UrlEncode(registrationSettings.Company) +
				"&job=" + HttpUtility.UrlEncode(registrationSettings.JobFunction) +
				"&address1=" + HttpUtility.UrlEncode(registrationSettings.Address) +
				"&postcode=" + HttpUtility.UrlEncode(registrationSettings.Postcode) +
				"&city=" + HttpUtility.UrlEncode(registrationSettings.City) +
				"&country=" + HttpUtility.UrlEncode(registrationSettings.Country) +
				"&purchased=" + HttpUtility.UrlEncode(registrationSettings.PurchasedFrom) +
				"&autopost=true";
		}
		
		public static string GetUnlockKey(string articleNumber, string serialNumber)
		{
			if (articleNumber == null || serialNumber == null)
			{
				Guid g = Guid.NewGuid();
				return g.ToString();
			}
			else if (articleNumber.Length == 0 || serialNumber.Length == 0)
			{
				Guid g = Guid.NewGuid();
				return g.ToString();
			}

			int iArticleNumber;

			try
			{
				iArticleNumber = int.Parse(articleNumber.Trim());

				if (iArticleNumber == 0)
				{
					Guid g = Guid.NewGuid();
					return g.ToString();
				}

				articleNumber = string.Format("{0:D6}", iArticleNumber);
			}
			catch
			{
				Guid g = Guid.NewGuid();
				return g.ToString();
			}

			int iSerialNumber;

			try
			{
				iSerialNumber = int.Parse(serialNumber.Trim());

				if (iSerialNumber == 0)
				{
					Guid g = Guid.NewGuid();
					return g.ToString();
				}

				serialNumber = string.Format("{0:D6}", iSerialNumber);
			}
			catch
			{
				Guid g = Guid.NewGuid();
				return g.ToString();
			}

			string a1 = GetUnlockKeyPart(articleNumber);
			string a2 = GetUnlockKeyPart(serialNumber);

			return (a1 + a2);
		}
		
		internal static string GetUnlockKeyPart(string str)
		{
			string result = "";
			string sample = "";

			int i = 49;
			do
			{
				sample += Strings.Chr(i);
				i++;
			} while (i <= 57);
			i = 65;
			do
			{
				sample += Strings.Chr(i);
				i++;
			} while (i <= 90);

			int y = default;
			int len = Strings.Len(str);
			int x = 0;
			for (i = 1; i <= len; i++)
			{
				x = x ^ 1;
				y = Strings.InStr(sample, Strings.Mid(str, i, 1), Microsoft.VisualBasic.CompareMethod.Binary) + x;
				if (y > Strings.Len(sample))
				{
					y = 1;
				}
				if (y != 0)
				{
					result = result + Strings.Mid(sample, y, 1);
				}
				else
				{
					result = result + "0";
				}
			}

			return result;
		}
	}
}
