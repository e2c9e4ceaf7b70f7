using System;
using System.Text.RegularExpressions;
using System.Collections.Specialized;

namespace Siemens.Fenbelia.IEC61850Logic.Helpers
{
    /// <summary>
    /// Helper-Class for IP-Adresses and Subnetmasks
    /// </summary>
    public partial class IPControlling
    {
        /// <summary>
        /// The pattern of every element of the IP-Adress and subnetmask, which is allowed from 0 to 255.
        /// </summary>
        /// <![CDATA[
        /// Range: [1-255]
        /// ([0]{0,2}[1-9]|[0]{0,1}[1-9][0-9]|[1-2][0-9][0-9]+)[ ]*
        /// 
        /// Range: [0-255]
        /// ([0]{0,2}[0-9]|[0]{0,1}[1-9][0-9]|[1-2][0-9][0-9]+)[ ]*
        /// 
        /// ]]>
        static string m_Pattern1 = @"([0]{0,2}([1-9]{1})|[0]{0,1}([1-9]{1}[0-9]{1})|([1-2]{1}[0-9]{2}))";
        /// <summary>
        /// Pattern1 does not accept an octet of 0, while Pattern2 does. Each alternative is grouped
        /// so that MatchPattern can rebuild the digits, and an octet keeps its leading zeros only
        /// inside the group of the alternative it matched. For example "010" matches the second
        /// alternative and cleans to "10".
        /// </summary>
        static string m_Pattern2 = @"([0]{0,2}([0-9]{1})|[0]{0,1}([1-9]{1}[0-9]{1})|([1-2]{1}[0-9]{2}))";

        /// <summary>
        /// Regular-Expression which are not allowed for IP-Adresses and Subnetmasks
        /// </summary>
        static string[] m_Patterns = { 
            @"^[ ]*(127)\.[0-9]*\.[0-9]*\.[0-9]*[ ]*$",
            @"^[ ]*(255)\.[0-9]*\.[0-9]*\.[0-9]*[ ]*$",
            @"^[ ]*[0-9]*\.(255)\.[0-9]*\.[0-9]*[ ]*$",
            @"^[ ]*[0-9]*\.[0-9]*\.(255)\.[0-9]*[ ]*$",
            @"^[ ]*[0-9]*\.[0-9]*\.[0-9]*\.(255)[ ]*$",
            @"^[ ]*([0]*)\.[0-9]*\.[0-9]*\.[0-9]*[ ]*$",
            @"^[ ]*[0-9]*\.[0-9]*\.[0-9]*\.([0]*)[ ]*$",
        };
        /// <summary>
        /// A subnet mask whose last octet is 255 is rejected.
        /// </summary>
        static string m_SubnetmaskPatterns = @"^[ ]*[0-9]*\.[0-9]*\.[0-9]*\.(255)[ ]*$";

        /// <summary>
        /// Not allowed Ranges of IP-Adresses and Subnetmasks (CIDR)
        /// </summary>
        static int[][] m_InvalidRanges = {
                            new int[] { 224, 239 },  // Class D
        };

        /// <summary>
        /// Not allowed Parts of IP-Adresses and Subnetmasks
        /// </summary>
        static int[][] m_InvalidIPParts = {
                            new int[] { 0, 127, 255, 224,225,226,227,228,229,230,231,232,233,234,235,236,237,238,239 },
                            new int[] { 255 },
                            new int[] { 255 },
                            new int[] { 0, 255 }
        };

        /// <summary>
        /// Checks the Oktett. IP-Validity checks may use a more complex method... 
        /// </summary>
        /// <param name="oktett"></param>
        /// <returns></returns>
        static private bool CheckOktett(int oktett, int pos)
        {
            int[] tmp = m_InvalidIPParts[pos];
            foreach (int t in tmp)
            {
                if (oktett == t)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Helper method to split a string to integer,
        /// e.g. "255.125.2.3" -> [255, 125, 2, 3]
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        static private int[] Split(string input)
        {
            if (input == null || input == string.Empty) return null;

            string[] parts;
            parts = input.Split(new char[] { '.' });
            if (parts == null || parts.Length != 4) return null;

            int[] nums = new int[4];
            for (int i = 0; i < 4; i++)
            {
                // Convert.ToInt32 throws on text that is not a number. Callers only pass strings
                // that have already been validated.
                nums[i] = Convert.ToInt32(parts[i]);
            }
            return nums;
        }

        /// <summary>
        /// Helper method to join subnetmasks
        /// [255, 125, 2, 3] -> "255.125.2.3"
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        static private string Join(int[] ip)
        {
            if (ip == null || ip.Length != 4) return string.Empty;

            string[] strs = new string[4];
            for (int i = 0; i < 4; i++)
            {
                strs[i] = ip[i].ToString();
            }

            return string.Join(".", strs);
        }

        /// <summary>
        /// Checks the subnetmasks with regular expressions.
        /// </summary>
        /// <param name="subnetmask"></param>
        /// <param name="cleaned_subnetmask"></param>
        /// <returns></returns>
        static public IPErrorCode ValidateSubnetmask(string subnetmask, out string cleaned_subnetmask)
        {
            if (subnetmask == null || subnetmask == string.Empty)
            {
                cleaned_subnetmask = string.Empty;
                return IPErrorCode.SubnetmaskEmpty;
            }

            string pattern = @"[ ]*{0}\.{1}\.{2}\.{3}[ ]*";
            string regexpr = string.Format(pattern, m_Pattern1, m_Pattern2, m_Pattern2, m_Pattern2);

            string[] ip;

            if (MatchPattern(subnetmask, m_SubnetmaskPatterns, out ip))
            {
                cleaned_subnetmask = string.Empty;
                return IPErrorCode.SubnetmaskOutOfRange;
            }

            if (!MatchPattern(subnetmask, regexpr, out ip))
            {
                cleaned_subnetmask = string.Empty;
                return IPErrorCode.SubnetmaskInvalidChars;
            }

            foreach (string part in ip)
            {
                if (Convert.ToInt32(part) > 255)
                {
                    cleaned_subnetmask = string.Empty;
                    return IPErrorCode.SubnetmaskOutOfRange;
                }
            }

            cleaned_subnetmask = string.Join(".", ip);
            return IPErrorCode.None;
        }

        /// <summary>
        /// Checks the IP-Adress with regular expressions.
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="subnetmask"></param>
        /// <param name="cleaned_ip"></param>
        /// <returns></returns>
        static public IPErrorCode ValidateIP(string ip, string subnetmask, out string cleaned_ip)
        {
            if (ip == null || ip == string.Empty)
            {
                cleaned_ip = string.Empty;
                return IPErrorCode.IPEmpty;
            }

            string pattern = @"[ ]*{0}\.{1}\.{2}\.{3}[ ]*";
            string regexpr = string.Format(pattern, m_Pattern1, m_Pattern2, m_Pattern2, m_Pattern1);

            string[] ipCleaned;
            if (!MatchPattern(ip, regexpr, out ipCleaned))
            {
                cleaned_ip = string.Empty;
                return IPErrorCode.IPInvalidChars;
            }

            foreach (string part in ipCleaned)
            {
                if (Convert.ToInt32(part) > 255)
                {
                    cleaned_ip = string.Empty;
                    return IPErrorCode.IPOutOfRange;
                }
            }

            cleaned_ip = string.Join(".", ipCleaned);

            // Check Ranges (CIDR)
            int firstpart;
            foreach (int[] range in m_InvalidRanges)
            {
                if (range == null || range.Length != 2) continue;

                firstpart = Convert.ToInt32(ipCleaned[0]);
                if (firstpart >= range[0] && firstpart <= range[1])
                {
                    cleaned_ip = string.Empty;
                    return IPErrorCode.IPInvalidParts;
                }
            }

            // Check Regular Expressions
            foreach (string p in m_Patterns)
            {
                Regex rex = new Regex(p, RegexOptions.Compiled);
                Match m = rex.Match(cleaned_ip);
                if (m.Groups.Count > 1)
                {
                    cleaned_ip = string.Empty;
                    return IPErrorCode.IPInvalidParts;
                }
            }

            // The subnet mask result is ignored, so an invalid or empty mask never makes this
            // method fail.
            IPErrorCode err = ValidateSubnetmask(subnetmask, out subnetmask);
            return IPErrorCode.None;
        }

        /// <summary>
        /// Validates the IP-Adress with regular expressions
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="pattern"></param>
        /// <param name="elements"></param>
        /// <returns></returns>
        static private bool MatchPattern(string ip, string pattern, out string[] elements)
        {
            // Initialize Array
            elements = new string[4];

            Regex r = new Regex(@"^" + (pattern == null ? string.Empty : pattern) + "$",
                RegexOptions.Compiled);
            Match m = r.Match(ip);

            if (m != null && m.Groups.Count > 1)
            {
                // Each octet is built from three groups: the whole alternative group, then its
                // inner groups. For example octet 1 uses groups 2 to 4 and octet 2 uses groups 6
                // to 8, because groups 1, 5, 9 and 13 are the outer alternatives. Changing the
                // nesting of the patterns moves these numbers.
                elements[0] = m.Groups[2].Value + m.Groups[3].Value + m.Groups[4].Value;
                elements[1] = m.Groups[6].Value + m.Groups[7].Value + m.Groups[8].Value;
                elements[2] = m.Groups[10].Value + m.Groups[11].Value + m.Groups[12].Value;
                elements[3] = m.Groups[14].Value + m.Groups[15].Value + m.Groups[16].Value;

                return true;
            }
            return false;
        }


        /// <summary>
        /// Increments the last part of the IP-Adress by one. The last part is the host part of the
        /// subnet, as in the rules above (0 and 255 are not allowed there).
        /// </summary>
        /// <param name="oldip">the parts of the IP-Adress, incremented in place</param>
        /// <param name="ip">the incremented IP-Adress</param>
        /// <returns>
        /// <see cref="Siemens.Fenbelia.IEC61850Logic.Helpers.IPErrorCode.None"/>
        /// <see cref="Siemens.Fenbelia.IEC61850Logic.Helpers.IPErrorCode.IPNoMoreIPsInSubnet"/> after x.x.x.255
        /// </returns>
        static private IPErrorCode IncrementIP(ref int[] oldip, out string ip)
        {
            ip = string.Empty;
            if (oldip == null || oldip.Length != 4 || oldip[3] >= 255) return IPErrorCode.IPNoMoreIPsInSubnet;

            oldip[3]++;
            ip = Join(oldip);
            return IPErrorCode.None;
        }

        /// <summary>
        /// Increments the IP-Adress.
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="subnetmask"></param>
        /// <param name="numip"></param>
        /// <param name="ips"></param>
        /// <returns>
        /// <see cref="Siemens.Fenbelia.IEC61850Logic.Helpers.IPErrorCode.None"/>
        /// <see cref="Siemens.Fenbelia.IEC61850Logic.Helpers.IPErrorCode.IPNoIPsRequired"/>
        /// <see cref="Siemens.Fenbelia.IEC61850Logic.Helpers.IPErrorCode.InvalidStartAdresse"/>
        /// <see cref="Siemens.Fenbelia.IEC61850Logic.Helpers.IPErrorCode.IPNoMoreIPsInSubnet"/>
        /// </returns>
        static public IPErrorCode IncrementIPs(string ip, string subnetmask, int numip, out StringCollection ips)
        {
            if (numip <= 0)
            {
                ips = null;
                return IPErrorCode.IPNoIPsRequired;
            }

            // Validate IP-Adresse
            IPErrorCode ret = ValidateIP(ip, string.Empty, out ip);
            if (ret != IPErrorCode.None)
            {
                ips = null;
                return IPErrorCode.InvalidStartAdresse;
            }

            ips = new StringCollection();
            int[] oldip = Split(ip);

            // The start address itself is the first entry, provided it passes validation again.
            ret = ValidateIP(ip, subnetmask, out ip);
            if (ret == IPErrorCode.None)
            {
                ips.Add(ip);
            }


            // Candidates that fail validation are skipped without being counted, so the list can
            // end up shorter than numip only when the subnet has no more addresses. The return
            // value is then IPNoMoreIPsInSubnet; otherwise it is the result of the last
            // validation.
            while (ips.Count < numip)
            {
                ret = IncrementIP(ref oldip, out ip);
                if (ret == IPErrorCode.IPNoMoreIPsInSubnet) break;

                ret = ValidateIP(ip, subnetmask, out ip);
                if (ret == IPErrorCode.None)
                {
                    ips.Add(ip);
                }
            }

            return ret;
        }
    }
}
