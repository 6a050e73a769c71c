/*
 * Builds a fixed catalogue of countries, each pairing a two-letter lowercase code with a display
 * name. Instances can only be created inside GetCountries, because the constructor is private.
 * FillCombobox appends them to a WinForms ComboBox as whole objects, so the box shows each entry's
 * ToString text while the chosen item still carries its code in Value.
 */
using System.Collections;
using System.Windows.Forms;

namespace ConstructionDataManager.Helper
{
	/// <summary>
	/// The settings class for countries
	/// </summary>
	public class Country
	{
		/// <summary>
		/// Internal value
		/// </summary>
		private string _value;
		/// <summary>
		/// Internal text displayed in the combo box
		/// </summary>
		private string text;

		/// <summary>
		/// Constructor with all parameters
		/// </summary>
		/// <param name="_value"></param>
		/// <param name="text"></param>
		private Country(string _value, string text)
		{
			// Both fields are set only here and neither property has a setter, so a Country never
			// changes after it is built.
			this._value = _value;
			// The display text may include punctuation or parentheses, for example "Cocos (Keeling
			// Islands)", and it is stored as given.
			this.text = text;
		}

		#region Output methods

		/// <summary>
		/// Format for the combo box
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// FillCombobox adds Country objects directly, and a ComboBox without a DisplayMember
			// shows an object through ToString. Editing this string changes only what the user
			// sees; Value is unaffected.
			return text;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Country value
		/// </summary>
		public string Value
		{
			// This returns the code given to the constructor, for example "de" for the Germany
			// entry. Code that reads the selection should cast SelectedItem to Country and use
			// this rather than the text.
			get { return _value; }
		}

		/// <summary>
		/// Text displayed in the combo box
		/// </summary>
		public string Text
		{
			// This returns the same string as ToString; it lets callers read the name without
			// depending on the override.
			get { return text; }
		}
		#endregion

		#region Public functions

		/// <summary>
		/// Fill Country combo box
		/// </summary>
		/// <param name="comboBox"></param>
		public static void FillCombobox(ComboBox comboBox)
		{
			// process all countries
			foreach (Country country in GetCountries())
			{
				// add the country to the list
				comboBox.Items.Add(country);
			}
		}

		/// <summary>
		/// Function for creating the available countries
		/// </summary>
		/// <returns></returns>
		public static ArrayList GetCountries()
		{
			// The initial capacity of 225 equals the number of Add calls below, so the list does
			// not need to grow. If entries are added later, the ArrayList simply resizes. Each
			// call creates a new list and new Country objects, so a caller can modify its copy
			// without affecting other callers.
			ArrayList listCountries = new ArrayList(225);

			// add all countries
			listCountries.Add(new Country("af", "Afghanistan"));
			// Entries go into the list, and then into the combo box unless it is sorted, in
			// exactly the order written here. A new entry must be placed where it should appear
			// for the user.
			listCountries.Add(new Country("al", "Albania"));
			listCountries.Add(new Country("dz", "Algeria"));
			listCountries.Add(new Country("as", "American Samoa"));
			listCountries.Add(new Country("ad", "Andorra"));
			listCountries.Add(new Country("ao", "Angola"));
			listCountries.Add(new Country("ai", "Anguilla"));
			listCountries.Add(new Country("aq", "Antarctica"));
			listCountries.Add(new Country("ag", "Antigue and Barbuda"));
			listCountries.Add(new Country("ar", "Argentina"));
			listCountries.Add(new Country("am", "Armenia"));
			listCountries.Add(new Country("aw", "Aruba"));
			listCountries.Add(new Country("au", "Australia"));
			listCountries.Add(new Country("at", "Austria"));
			listCountries.Add(new Country("az", "Azerbaijan"));
			listCountries.Add(new Country("bs", "Bahamas"));
			listCountries.Add(new Country("bh", "Bahrain"));
			listCountries.Add(new Country("bd", "Bangladesh"));
			listCountries.Add(new Country("bb", "Barbados"));
			listCountries.Add(new Country("by", "Belarus"));
			listCountries.Add(new Country("be", "Belgium"));
			listCountries.Add(new Country("bz", "Belize"));
			listCountries.Add(new Country("bj", "Benin"));
			listCountries.Add(new Country("bm", "Bermuda"));
			listCountries.Add(new Country("bt", "Bhutan"));
			listCountries.Add(new Country("bo", "Bolivia"));
			listCountries.Add(new Country("ba", "Bosnia and Herzegowina"));
			listCountries.Add(new Country("bw", "Botswana"));
			listCountries.Add(new Country("bv", "Bouvet Island"));
			listCountries.Add(new Country("br", "Brazil"));
			listCountries.Add(new Country("bn", "Brunei Darussalam"));
			listCountries.Add(new Country("bg", "Bulgaria"));
			listCountries.Add(new Country("bf", "Burkina Faso"));
			listCountries.Add(new Country("bi", "Burundi"));
			// The code need not start with the name's first letter: "kh" belongs to Cambodia. Find
			// an entry by its code, never by building the code from the display name.
			listCountries.Add(new Country("kh", "Cambodia"));
			listCountries.Add(new Country("cm", "Cameroon"));
			listCountries.Add(new Country("ca", "Canada"));
			listCountries.Add(new Country("cv", "Cape Verde"));
			listCountries.Add(new Country("ky", "Cayman Islands"));
			listCountries.Add(new Country("cf", "Central African Republic"));
			listCountries.Add(new Country("td", "Chad"));
			listCountries.Add(new Country("cl", "Chile"));
			listCountries.Add(new Country("cn", "China P.R."));
			listCountries.Add(new Country("cx", "Christmas Island"));
			listCountries.Add(new Country("cc", "Cocos (Keeling Islands)"));
			listCountries.Add(new Country("co", "Colombia"));
			listCountries.Add(new Country("km", "Comoros"));
			listCountries.Add(new Country("cg", "Congo"));
			listCountries.Add(new Country("ck", "Cook Islands"));
			listCountries.Add(new Country("cr", "Costa Rica"));
			listCountries.Add(new Country("ci", "Cote D'ivoire"));
			listCountries.Add(new Country("hr", "Croatia"));
			listCountries.Add(new Country("cu", "Cuba"));
			listCountries.Add(new Country("cy", "Cyprus"));
			listCountries.Add(new Country("cz", "Czech Republic"));
			listCountries.Add(new Country("dk", "Denmark"));
			listCountries.Add(new Country("dj", "Djibouti"));
			listCountries.Add(new Country("dm", "Dominica"));
			listCountries.Add(new Country("do", "Dominican Republic"));
			// The stored code for East Timor is "tp". A match against other code lists works only
			// if they use the same string.
			listCountries.Add(new Country("tp", "East Timor"));
			listCountries.Add(new Country("ec", "Ecuador"));
			listCountries.Add(new Country("eg", "Egypt"));
			listCountries.Add(new Country("sv", "El Salvador"));
			listCountries.Add(new Country("gq", "Equatorial Guinea"));
			listCountries.Add(new Country("er", "Eritrea"));
			listCountries.Add(new Country("ee", "Estonia"));
			listCountries.Add(new Country("et", "Ethiopia"));
			listCountries.Add(new Country("fk", "Falkland Islands (Malvinas)"));
			listCountries.Add(new Country("fj", "Fiji"));
			listCountries.Add(new Country("fi", "Finland"));
			listCountries.Add(new Country("fr", "France"));
			listCountries.Add(new Country("gf", "French Guiana"));
			listCountries.Add(new Country("pf", "French Polynesia"));
			listCountries.Add(new Country("tf", "French Southern Territories"));
			listCountries.Add(new Country("ga", "Gabon"));
			listCountries.Add(new Country("gm", "Gambia"));
			listCountries.Add(new Country("ge", "Georgia"));
			listCountries.Add(new Country("de", "Germany"));
			listCountries.Add(new Country("gh", "Ghana"));
			listCountries.Add(new Country("gi", "Gibraltar"));
			listCountries.Add(new Country("gr", "Greece"));
			listCountries.Add(new Country("gl", "Greenland"));
			listCountries.Add(new Country("gd", "Grenada"));
			listCountries.Add(new Country("gp", "Guadeloupe"));
			listCountries.Add(new Country("gu", "Guam"));
			listCountries.Add(new Country("gt", "Guatemala"));
			listCountries.Add(new Country("gn", "Guinea"));
			listCountries.Add(new Country("gw", "Guinea-bissau"));
			listCountries.Add(new Country("gy", "Guyana"));
			listCountries.Add(new Country("ht", "Haiti"));
			listCountries.Add(new Country("hn", "Honduras"));
			listCountries.Add(new Country("hu", "Hungary"));
			listCountries.Add(new Country("is", "Iceland"));
			listCountries.Add(new Country("in", "India"));
			listCountries.Add(new Country("id", "Indonesia"));
			listCountries.Add(new Country("ir", "Iran"));
			listCountries.Add(new Country("iq", "Iraq"));
			listCountries.Add(new Country("ie", "Ireland"));
			listCountries.Add(new Country("il", "Israel"));
			listCountries.Add(new Country("it", "Italy"));
			listCountries.Add(new Country("jm", "Jamaica"));
			listCountries.Add(new Country("jp", "Japan"));
			listCountries.Add(new Country("jo", "Jordan"));
			listCountries.Add(new Country("kz", "Kazakhstan"));
			listCountries.Add(new Country("ke", "Kenya"));
			// The two Korea entries have different codes ("kp" and "kr") and display texts that
			// differ only after "Korea". A match on a name prefix would not tell them apart.
			listCountries.Add(new Country("kp", "Korea (Dem. People's Rep)"));
			listCountries.Add(new Country("kr", "Korea, (Republic of)"));
			listCountries.Add(new Country("kw", "Kuwait"));
			listCountries.Add(new Country("kg", "Kyrgyzstan"));
			listCountries.Add(new Country("la", "Lao"));
			listCountries.Add(new Country("lv", "Latvia"));
			listCountries.Add(new Country("lb", "Lebanon"));
			listCountries.Add(new Country("ls", "Lesotho"));
			listCountries.Add(new Country("lr", "Liberia"));
			listCountries.Add(new Country("ly", "Libya"));
			listCountries.Add(new Country("li", "Liechtenstein"));
			listCountries.Add(new Country("lt", "Lithuania"));
			listCountries.Add(new Country("lu", "Luxembourg"));
			listCountries.Add(new Country("mo", "Macau"));
			listCountries.Add(new Country("mk", "Macedonia"));
			listCountries.Add(new Country("mg", "Madagascar"));
			listCountries.Add(new Country("mw", "Malawi"));
			listCountries.Add(new Country("my", "Malaysia"));
			listCountries.Add(new Country("mv", "Maldives"));
			listCountries.Add(new Country("ml", "Mali"));
			listCountries.Add(new Country("mt", "Malta"));
			listCountries.Add(new Country("mh", "Marshall Islands"));
			listCountries.Add(new Country("mq", "Martinique"));
			listCountries.Add(new Country("mr", "Mauritania"));
			listCountries.Add(new Country("mu", "Mauritius"));
			listCountries.Add(new Country("yt", "Mayotte"));
			listCountries.Add(new Country("mx", "Mexico"));
			listCountries.Add(new Country("fm", "Micronesia"));
			listCountries.Add(new Country("md", "Moldova"));
			listCountries.Add(new Country("mc", "Monaco"));
			listCountries.Add(new Country("mn", "Mongolia"));
			listCountries.Add(new Country("ms", "Montserrat"));
			listCountries.Add(new Country("ma", "Morocco"));
			listCountries.Add(new Country("mz", "Mozambique"));
			listCountries.Add(new Country("mm", "Myanmar"));
			listCountries.Add(new Country("na", "Namibia"));
			listCountries.Add(new Country("nr", "Nauru"));
			listCountries.Add(new Country("np", "Nepal"));
			listCountries.Add(new Country("nl", "Netherlands"));
			// Netherlands Antilles uses "an", which has no letters in common with the start of its
			// name.
			listCountries.Add(new Country("an", "Netherlands Antilles"));
			listCountries.Add(new Country("nc", "New Caledonia"));
			listCountries.Add(new Country("nz", "New Zealand"));
			listCountries.Add(new Country("ni", "Nicaragua"));
			listCountries.Add(new Country("ne", "Niger"));
			listCountries.Add(new Country("ng", "Nigeria"));
			listCountries.Add(new Country("nu", "Niue"));
			listCountries.Add(new Country("nf", "Norfolk Island"));
			listCountries.Add(new Country("no", "Norway"));
			listCountries.Add(new Country("om", "Oman"));
			listCountries.Add(new Country("pk", "Pakistan"));
			listCountries.Add(new Country("pw", "Palau"));
			listCountries.Add(new Country("pa", "Panama"));
			listCountries.Add(new Country("pg", "Papua New Guinea"));
			listCountries.Add(new Country("py", "Paraguay"));
			listCountries.Add(new Country("pe", "Peru"));
			listCountries.Add(new Country("ph", "Philippines"));
			listCountries.Add(new Country("pn", "Pitcairn"));
			listCountries.Add(new Country("pl", "Poland"));
			listCountries.Add(new Country("pt", "Portugal"));
			listCountries.Add(new Country("pr", "Puerto Rico"));
			listCountries.Add(new Country("qa", "Qatar"));
			listCountries.Add(new Country("re", "Reunion"));
			listCountries.Add(new Country("ro", "Romania"));
			listCountries.Add(new Country("ru", "Russia"));
			listCountries.Add(new Country("rw", "Rwanda"));
			listCountries.Add(new Country("lc", "Saint Lucia"));
			listCountries.Add(new Country("ws", "Samoa"));
			listCountries.Add(new Country("sm", "San Marino"));
			listCountries.Add(new Country("st", "Sao Tome and Principe"));
			listCountries.Add(new Country("sa", "Saudi Arabia"));
			listCountries.Add(new Country("sn", "Senegal"));
			// Serbia and Montenegro share a single entry with code "yu". No separate entries exist
			// for the two names.
			listCountries.Add(new Country("yu", "Serbia and Montenegro"));
			listCountries.Add(new Country("sc", "Seychelles"));
			listCountries.Add(new Country("sl", "Sierra Leone"));
			listCountries.Add(new Country("sg", "Singapore"));
			listCountries.Add(new Country("sk", "Slovakia"));
			listCountries.Add(new Country("si", "Slovenia"));
			listCountries.Add(new Country("sb", "Solomon Islands"));
			listCountries.Add(new Country("so", "Somalia"));
			listCountries.Add(new Country("za", "South Africa"));
			listCountries.Add(new Country("es", "Spain"));
			listCountries.Add(new Country("lk", "Sri Lanka"));
			listCountries.Add(new Country("sh", "St. Helena"));
			listCountries.Add(new Country("pm", "St. Pierre and Miquelon"));
			listCountries.Add(new Country("sd", "Sudan"));
			listCountries.Add(new Country("sr", "Suriname"));
			listCountries.Add(new Country("sz", "Swaziland"));
			listCountries.Add(new Country("se", "Sweden"));
			listCountries.Add(new Country("ch", "Switzerland"));
			listCountries.Add(new Country("sy", "Syrian Arab Republic"));
			listCountries.Add(new Country("tw", "Taiwan"));
			listCountries.Add(new Country("tj", "Tajikistan"));
			listCountries.Add(new Country("tz", "Tanzania"));
			listCountries.Add(new Country("th", "Thailand"));
			listCountries.Add(new Country("tg", "Togo"));
			listCountries.Add(new Country("tk", "Tokelau"));
			listCountries.Add(new Country("to", "Tonga"));
			listCountries.Add(new Country("tt", "Trinidad and Tobago"));
			listCountries.Add(new Country("tn", "Tunisia"));
			listCountries.Add(new Country("tr", "Turkey"));
			listCountries.Add(new Country("tm", "Turkmenistan"));
			listCountries.Add(new Country("tc", "Turks and Caicos Islands"));
			listCountries.Add(new Country("tv", "Tuvalu"));
			listCountries.Add(new Country("ug", "Uganda"));
			listCountries.Add(new Country("ua", "Ukraine"));
			listCountries.Add(new Country("ae", "United Arab Emirates"));
			// United Kingdom is stored as "gb", so code that maps selections to other systems must
			// expect "gb", not a code made from the name.
			listCountries.Add(new Country("gb", "United Kingdom"));
			listCountries.Add(new Country("uy", "Uruguay"));
			// The display text here is the abbreviation "USA" with code "us". A search by full
			// country name will not find this entry.
			listCountries.Add(new Country("us", "USA"));
			listCountries.Add(new Country("uz", "Uzbekistan"));
			listCountries.Add(new Country("vu", "Vanuatu"));
			listCountries.Add(new Country("ve", "Venezuela"));
			listCountries.Add(new Country("vn", "Vietnam"));
			listCountries.Add(new Country("vg", "Virgin Islands (British)"));
			listCountries.Add(new Country("vi", "Virgin Islands (U.S.)"));
			listCountries.Add(new Country("eh", "Western Sahara"));
			listCountries.Add(new Country("ye", "Yemen"));
			// Zaire keeps its own code "zr" next to Congo's "cg". Both appear in the list as
			// separate choices.
			listCountries.Add(new Country("zr", "Zaire"));
			listCountries.Add(new Country("zm", "Zambia"));
			listCountries.Add(new Country("zw", "Zimbabwe"));

			// The ArrayList is untyped, so each element comes back as object and must be cast to
			// Country before Value or Text can be read.
			return listCountries;
		}
		#endregion
	}
}
