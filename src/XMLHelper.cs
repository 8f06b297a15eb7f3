/*
 * Builds typed XML field elements and scrambles strings with a byte stream that follows the RC4
 * key-scheduling and keystream steps, keyed by a fixed passphrase. SimpleEncrypt turns each
 * character into a code from 0 to 255 through charToInt. It XORs that code with a keystream byte
 * drawn from a shuffled 256-entry permutation, then turns the result back into a character through
 * intToChar. XOR does the combining bit by bit and takes its bit weights from dveNaXta. The
 * keystream depends only on the passphrase, so running SimpleEncrypt on its own output gives back
 * the input when every character is one the tables map. No state survives between calls, because
 * every array is a local rebuilt on each call.
 */
using System;
using System.Xml;
using System.Text;

namespace WarehousePro_1C
{
    /// <summary>
    /// Holds only static helpers and no fields, so the methods share nothing and can be called in
    /// any order and from any number of callers.
    /// </summary>
    class XMLHelper
    {
        /// <summary>
        /// Returns a new element that belongs to xmlDoc but is not yet attached to any parent, so
        /// the caller must append it where it belongs. For example, name "qty", type "xs:int" and
        /// text "5" give an element qty that carries a schema-instance type attribute with value
        /// xs:int and the text 5. Nothing here checks that type is a schema type name; the value is
        /// stored as given.
        /// </summary>
        public static XmlElement CreateFieldElement(XmlDocument xmlDoc, string name, string type, string innerText)
        {
            // CreateElement throws an XmlException if name is not a valid XML name, and the name
            // is used exactly as the caller passes it.
            XmlElement field = xmlDoc.CreateElement(name);
            // The attribute's local name is type and its namespace is the XML Schema instance
            // namespace, so schema-aware readers treat it as the element's declared type rather
            // than as an ordinary attribute called type. The prefix shown for it is settled when
            // the document is written.
            field.SetAttribute("type", "http://www.w3.org/2001/XMLSchema-instance", type);
            // An empty innerText leaves the element with no text child, so it serializes as an
            // empty element. A null innerText throws here on Length instead of being treated as
            // empty.
            if (innerText.Length > 0)
                field.InnerText = innerText;

            // The element is returned detached, so calling this without appending the result adds
            // nothing to the document.
            return field;
        }

        /// <summary>
        /// Returns a string exactly as long as text, in which each character is replaced by the
        /// table character for its code XORed with the next keystream byte. The keystream restarts
        /// from the same passphrase on every call, so applying this to its own result restores the
        /// input. A character outside the table comes back as 'À', because charToInt gives it code
        /// 0 and code 0 converts back to 'À'. An empty text yields an empty string, and a null text
        /// throws at text.Length.
        /// </summary>
        public static string SimpleEncrypt(String text)
        {
            // card is the 256-entry permutation state. It starts as the identity and is shuffled
            // first by the key, then once more for every output character.
            int[] card = new int[256];
            // key holds the passphrase codes repeated to fill all 256 slots, which the key
            // schedule consumes one slot per step.
            int[] key = new int[256];
            // The codes of these characters, through charToInt, seed the whole keystream. Any text
            // produced with one value can only be restored with the same value, so changing it
            // breaks round trips of text scrambled earlier.
            String pass = "<ENCRYPTION_KEY>";
            // t is first the swap temporary and later the index of the keystream byte. i and j are
            // the two permutation indices, and they are reused across all three phases.
            int t, i, j;

            // The identity start is what lets the swaps below keep card a permutation of 0 to 255.
            for (i = 0; i < 256; i++) card[i] = i;

            // j indexes the passphrase while the key array is filled.
            j = 0;
            // For a 3-character passphrase this fills key with the codes of characters 0, 1, 2, 0,
            // 1, 2 and so on until all 256 slots are set.
            for (i = 0; i < 256; i++)
            {
                // Wraps to the start of the passphrase once its end is reached, so the passphrase
                // repeats.
                if (j == pass.Length) j = 0;
                // The post-increment moves j to the next passphrase character for the following
                // slot.
                key[i] = charToInt(pass[j++]);
            }

            // j restarts at 0 because the key schedule must begin from the same state on every
            // call to reproduce the same permutation.
            j = 0;
            // Key scheduling runs once over all 256 positions, each mixing one key code into the
            // permutation.
            for (i = 0; i < 256; i++)
            {
                // j accumulates the current permutation entry and key code modulo 256. For
                // example, at i = 0 with card[0] = 0 and key[0] = 65, j becomes 65 and card[0]
                // swaps with card[65].
                j = (j + card[i] + key[i]) % 256;
                // Only swaps are made here, so card stays a permutation of 0 to 255, and the
                // keystream bytes read from it stay in that range.
                t = card[i];
                card[i] = card[j];
                card[j] = t;
            }

            // Both indices restart at 0 before the keystream is generated. After the key schedule,
            // i equals 256 and j holds its last mixed value, and the stream must start from zero
            // so the same passphrase always yields the same bytes.
            i = 0; j = 0;
            // n counts input positions. rf holds the keystream byte for the current position.
            int n = 0, rf;
            // mass holds one code per input character and is overwritten in place with the
            // scrambled codes.
            int[] mass = new int[text.Length];
            // charToInt yields values from 0 to 255, which keeps every code within the 8 bits that
            // XOR compares.
            for (i = 0; i < text.Length; i++) mass[i] = charToInt(text[i]);
            // One keystream byte is drawn per character, in order, and the stream does not depend
            // on the text. So the character at position n is always combined with the n-th byte,
            // and its output depends only on the passphrase and that character.
            for (n = 0; n < mass.Length; n++)
            {

                // i steps cyclically through card, so the first character uses position 1.
                i = (i + 1) % 256;
                // j advances by the value now at card[i], wrapping at 256.
                j = (j + card[i]) % 256;

                // This swap changes the permutation before the next character, so repeated
                // characters generally get different keystream bytes.
                t = card[i];
                card[i] = card[j];
                card[j] = t;

                // The sum of the two swapped entries, modulo 256, picks the keystream position.
                // For example, entries 200 and 100 give 300 % 256 = 44.
                t = (card[i] + card[j]) % 256;

                // rf lies in 0 to 255 because card holds a permutation of those values.
                rf = card[t];
                // XORing with the same rf a second time undoes the first XOR, which is what lets a
                // second pass with the same keystream restore the original codes.
                mass[n] = XOR(mass[n], rf);
            }

            // Each resulting code is in 0 to 255 and has a character in intToChar's table, so the
            // output keeps one character per input character.
            StringBuilder stext = new StringBuilder();
            // The conversion back uses the same pairing as charToInt, so the next call can read
            // these characters back to the same codes.
            for (i = 0; i < mass.Length; i++) stext.Append(intToChar(mass[i]));

            // The result may contain Cyrillic, accented and punctuation characters wherever the
            // XOR lands, whatever the input looked like.
            return stext.ToString();
        }

        /// <summary>
        /// Computes the bitwise exclusive or of the low 8 bits of A and B. Over eight rounds it
        /// compares their lowest bits and then halves both, and bits above the eighth are ignored.
        /// For A = 5 (101) and B = 3 (011), bit 0 matches, bit 1 differs and adds 2, and bit 2
        /// differs and adds 4, giving 6.
        /// </summary>
        private static int XOR(int A, int B)
        {
            // ret collects the weight of each bit position where A and B differ.
            int ret = 0;
            // Eight rounds cover codes 0 to 255, the full range that charToInt and card produce.
            for (int i = 0; i < 8; i++)
            {

                // A % 2 and B % 2 are the current lowest bits. When they differ, the weight 2 to
                // the power i from dveNaXta is added, which sets that bit of the result.
                if (A % 2 != B % 2) ret += dveNaXta(i);
                // Dividing by two drops the bit just tested, so the next round reads the next bit
                // up. A and B are the method's own copies, so the caller's values are untouched.
                if (A == 1) A = 0;
                A = A / 2;
                if (B == 1) B = 0;
                B = B / 2;
            }

            // The result lies in 0 to 255, because at most the weights 1 through 128 are added.
            return ret;
        }

        /// <summary>
        /// Maps a character to a code from 0 to 255 through a chain of comparisons checked from top
        /// to bottom, and the first match wins. ASCII digits, letters and most punctuation take
        /// their own code points. The Cyrillic letters А to Я and а to я take 0xC0 to 0xDF and 0xE0
        /// to 0xFF. A character not listed falls through to 0.
        /// </summary>
        private static int charToInt(char c)
        {
            // The first 32 codes are paired with accented Latin letters rather than control
            // characters, so scrambled codes in this range come out as visible letters.
            if (c == 'À') { return 0x00; }
            else
            if (c == 'Á') { return 0x01; }
            else
            if (c == 'Â') { return 0x02; }
            else
            if (c == 'Ã') { return 0x03; }
            else
            if (c == 'Ä') { return 0x04; }
            else
            if (c == 'Å') { return 0x05; }
            else
            if (c == 'Æ') { return 0x06; }
            else
            if (c == 'Ç') { return 0x07; }
            else
            if (c == 'È') { return 0x08; }
            else
            if (c == 'É') { return 0x09; }
            else
            if (c == 'Ê') { return 0x0A; }
            else
            if (c == 'Ë') { return 0x0B; }
            else
            if (c == 'Ì') { return 0x0C; }
            else
            if (c == 'Í') { return 0x0D; }
            else
            if (c == 'Î') { return 0x0E; }
            else
            if (c == 'Ï') { return 0x0F; }
            else
            if (c == 'Ð') { return 0x10; }
            else
            if (c == 'Ñ') { return 0x11; }
            else
            if (c == 'Ò') { return 0x12; }
            else
            if (c == 'Ó') { return 0x13; }
            else
            if (c == 'Ô') { return 0x14; }
            else
            if (c == 'Õ') { return 0x15; }
            else
            if (c == 'Ö') { return 0x16; }
            else
            if (c == 'Ù') { return 0x17; }
            else
            if (c == 'Ú') { return 0x18; }
            else
            if (c == 'Û') { return 0x19; }
            else
            if (c == 'Ü') { return 0x1A; }
            else
            if (c == 'Ý') { return 0x1B; }
            else
            if (c == 'Þ') { return 0x1C; }
            else
            if (c == 'ß') { return 0x1D; }
            else
            if (c == 'à') { return 0x1E; }
            else
            if (c == 'á') { return 0x1F; }
            else
            if (c == ' ') { return 0x20; }
            else
            if (c == '!') { return 0x21; }
            else
            if (c == '\"') { return 0x22; }
            else
            if (c == '#') { return 0x23; }
            else
            if (c == '$') { return 0x24; }
            else
            if (c == '%') { return 0x25; }
            else
            if (c == 'â') { return 0x26; }
            else
            if (c == '\'') { return 0x27; }
            else
            if (c == '(') { return 0x28; }
            else
            if (c == ')') { return 0x29; }
            else
            if (c == '*') { return 0x2A; }
            else
            if (c == '+') { return 0x2B; }
            else
            if (c == ',') { return 0x2C; }
            else
            if (c == '-') { return 0x2D; }
            else
            if (c == '.') { return 0x2E; }
            else
            if (c == '/') { return 0x2F; }
            else
            if (c == '0') { return 0x30; }
            else
            if (c == '1') { return 0x31; }
            else
            if (c == '2') { return 0x32; }
            else
            if (c == '3') { return 0x33; }
            else
            if (c == '4') { return 0x34; }
            else
            if (c == '5') { return 0x35; }
            else
            if (c == '6') { return 0x36; }
            else
            if (c == '7') { return 0x37; }
            else
            if (c == '8') { return 0x38; }
            else
            if (c == '9') { return 0x39; }
            else
            if (c == ':') { return 0x3A; }
            else
            if (c == ';') { return 0x3B; }
            else
            if (c == 'ë') { return 0x3C; }
            else
            if (c == '=') { return 0x3D; }
            else
            if (c == 'õ') { return 0x3E; }
            else
            if (c == '?') { return 0x3F; }
            else
            if (c == '@') { return 0x40; }
            else
            if (c == 'A') { return 0x41; }
            else
            if (c == 'B') { return 0x42; }
            else
            if (c == 'C') { return 0x43; }
            else
            if (c == 'D') { return 0x44; }
            else
            if (c == 'E') { return 0x45; }
            else
            if (c == 'F') { return 0x46; }
            else
            if (c == 'G') { return 0x47; }
            else
            if (c == 'H') { return 0x48; }
            else
            if (c == 'I') { return 0x49; }
            else
            if (c == 'J') { return 0x4A; }
            else
            if (c == 'K') { return 0x4B; }
            else
            if (c == 'L') { return 0x4C; }
            else
            if (c == 'M') { return 0x4D; }
            else
            if (c == 'N') { return 0x4E; }
            else
            if (c == 'O') { return 0x4F; }
            else
            if (c == 'P') { return 0x50; }
            else
            if (c == 'Q') { return 0x51; }
            else
            if (c == 'R') { return 0x52; }
            else
            if (c == 'S') { return 0x53; }
            else
            if (c == 'T') { return 0x54; }
            else
            if (c == 'U') { return 0x55; }
            else
            if (c == 'V') { return 0x56; }
            else
            if (c == 'W') { return 0x57; }
            else
            if (c == 'X') { return 0x58; }
            else
            if (c == 'Y') { return 0x59; }
            else
            if (c == 'Z') { return 0x5A; }
            else
            if (c == '[') { return 0x5B; }
            else
            if (c == '\\') { return 0x5C; }
            else
            if (c == ']') { return 0x5D; }
            else
            if (c == '^') { return 0x5E; }
            else
            if (c == '_') { return 0x5F; }
            else
            if (c == '`') { return 0x60; }
            else
            if (c == 'a') { return 0x61; }
            else
            if (c == 'b') { return 0x62; }
            else
            if (c == 'c') { return 0x63; }
            else
            if (c == 'd') { return 0x64; }
            else
            if (c == 'e') { return 0x65; }
            else
            if (c == 'f') { return 0x66; }
            else
            if (c == 'g') { return 0x67; }
            else
            if (c == 'h') { return 0x68; }
            else
            if (c == 'i') { return 0x69; }
            else
            if (c == 'j') { return 0x6A; }
            else
            if (c == 'k') { return 0x6B; }
            else
            if (c == 'l') { return 0x6C; }
            else
            if (c == 'm') { return 0x6D; }
            else
            if (c == 'n') { return 0x6E; }
            else
            if (c == 'o') { return 0x6F; }
            else
            if (c == 'p') { return 0x70; }
            else
            if (c == 'q') { return 0x71; }
            else
            if (c == 'r') { return 0x72; }
            else
            if (c == 's') { return 0x73; }
            else
            if (c == 't') { return 0x74; }
            else
            if (c == 'u') { return 0x75; }
            else
            if (c == 'v') { return 0x76; }
            else
            if (c == 'w') { return 0x77; }
            else
            if (c == 'x') { return 0x78; }
            else
            if (c == 'y') { return 0x79; }
            else
            if (c == 'z') { return 0x7A; }
            else
            if (c == '{') { return 0x7B; }
            else
            if (c == '|') { return 0x7C; }
            else
            if (c == '}') { return 0x7D; }
            else
            if (c == '~') { return 0x7E; }
            else
            if (c == 'Ø') { return 0x7F; }
            else
            if (c == 'Ђ') { return 0x80; }
            else
            if (c == 'Ѓ') { return 0x81; }
            else
            if (c == '‚') { return 0x82; }
            else
            if (c == 'ѓ') { return 0x83; }
            else
            if (c == '„') { return 0x84; }
            else
            if (c == '…') { return 0x85; }
            else
            if (c == '†') { return 0x86; }
            else
            if (c == '‡') { return 0x87; }
            else
            if (c == '€') { return 0x88; }
            else
            if (c == '‰') { return 0x89; }
            else
            if (c == 'Љ') { return 0x8A; }
            else
            if (c == '‹') { return 0x8B; }
            else
            if (c == 'Њ') { return 0x8C; }
            else
            if (c == 'Ќ') { return 0x8D; }
            else
            if (c == 'Ћ') { return 0x8E; }
            else
            if (c == 'Џ') { return 0x8F; }
            else
            if (c == 'ђ') { return 0x90; }
            else
            if (c == '‘') { return 0x91; }
            else
            if (c == '’') { return 0x92; }
            else
            if (c == '“') { return 0x93; }
            else
            if (c == '”') { return 0x94; }
            else
            if (c == '•') { return 0x95; }
            else
            if (c == '–') { return 0x96; }
            else
            if (c == '—') { return 0x97; }
            else
            if (c == 'ã') { return 0x98; }
            else
            if (c == '™') { return 0x99; }
            else
            if (c == 'љ') { return 0x9A; }
            else
            if (c == '›') { return 0x9B; }
            else
            if (c == 'њ') { return 0x9C; }
            else
            if (c == 'ќ') { return 0x9D; }
            else
            if (c == 'ћ') { return 0x9E; }
            else
            if (c == 'џ') { return 0x9F; }
            else
            if (c == '\u00A0') { return 0xA0; }
            else
            if (c == 'Ў') { return 0xA1; }
            else
            if (c == 'ў') { return 0xA2; }
            else
            if (c == 'Ј') { return 0xA3; }
            else
            if (c == '¤') { return 0xA4; }
            else
            if (c == 'Ґ') { return 0xA5; }
            else
            if (c == '¦') { return 0xA6; }
            else
            if (c == '§') { return 0xA7; }
            else
            if (c == 'Ё') { return 0xA8; }
            else
            if (c == '©') { return 0xA9; }
            else
            if (c == 'Є') { return 0xAA; }
            else
            if (c == '«') { return 0xAB; }
            else
            if (c == '¬') { return 0xAC; }
            else
            if (c == 'ä') { return 0xAD; }
            else
            if (c == '®') { return 0xAE; }
            else
            if (c == 'Ї') { return 0xAF; }
            else
            if (c == '°') { return 0xB0; }
            else
            if (c == '±') { return 0xB1; }
            else
            if (c == 'І') { return 0xB2; }
            else
            if (c == 'і') { return 0xB3; }
            else
            if (c == 'ґ') { return 0xB4; }
            else
            if (c == 'µ') { return 0xB5; }
            else
            if (c == '¶') { return 0xB6; }
            else
            if (c == '·') { return 0xB7; }
            else
            if (c == 'ё') { return 0xB8; }
            else
            if (c == '№') { return 0xB9; }
            else
            if (c == 'є') { return 0xBA; }
            else
            if (c == '»') { return 0xBB; }
            else
            if (c == 'ј') { return 0xBC; }
            else
            if (c == 'Ѕ') { return 0xBD; }
            else
            if (c == 'ѕ') { return 0xBE; }
            else
            if (c == 'ї') { return 0xBF; }
            else
            if (c == 'А') { return 0xC0; }
            else
            if (c == 'Б') { return 0xC1; }
            else
            if (c == 'В') { return 0xC2; }
            else
            if (c == 'Г') { return 0xC3; }
            else
            if (c == 'Д') { return 0xC4; }
            else
            if (c == 'Е') { return 0xC5; }
            else
            if (c == 'Ж') { return 0xC6; }
            else
            if (c == 'З') { return 0xC7; }
            else
            if (c == 'И') { return 0xC8; }
            else
            if (c == 'Й') { return 0xC9; }
            else
            if (c == 'К') { return 0xCA; }
            else
            if (c == 'Л') { return 0xCB; }
            else
            if (c == 'М') { return 0xCC; }
            else
            if (c == 'Н') { return 0xCD; }
            else
            if (c == 'О') { return 0xCE; }
            else
            if (c == 'П') { return 0xCF; }
            else
            if (c == 'Р') { return 0xD0; }
            else
            if (c == 'С') { return 0xD1; }
            else
            if (c == 'Т') { return 0xD2; }
            else
            if (c == 'У') { return 0xD3; }
            else
            if (c == 'Ф') { return 0xD4; }
            else
            if (c == 'Х') { return 0xD5; }
            else
            if (c == 'Ц') { return 0xD6; }
            else
            if (c == 'Ч') { return 0xD7; }
            else
            if (c == 'Ш') { return 0xD8; }
            else
            if (c == 'Щ') { return 0xD9; }
            else
            if (c == 'Ъ') { return 0xDA; }
            else
            if (c == 'Ы') { return 0xDB; }
            else
            if (c == 'Ь') { return 0xDC; }
            else
            if (c == 'Э') { return 0xDD; }
            else
            if (c == 'Ю') { return 0xDE; }
            else
            if (c == 'Я') { return 0xDF; }
            else
            if (c == 'а') { return 0xE0; }
            else
            if (c == 'б') { return 0xE1; }
            else
            if (c == 'в') { return 0xE2; }
            else
            if (c == 'г') { return 0xE3; }
            else
            if (c == 'д') { return 0xE4; }
            else
            if (c == 'е') { return 0xE5; }
            else
            if (c == 'ж') { return 0xE6; }
            else
            if (c == 'з') { return 0xE7; }
            else
            if (c == 'и') { return 0xE8; }
            else
            if (c == 'й') { return 0xE9; }
            else
            if (c == 'к') { return 0xEA; }
            else
            if (c == 'л') { return 0xEB; }
            else
            if (c == 'м') { return 0xEC; }
            else
            if (c == 'н') { return 0xED; }
            else
            if (c == 'о') { return 0xEE; }
            else
            if (c == 'п') { return 0xEF; }
            else
            if (c == 'р') { return 0xF0; }
            else
            if (c == 'с') { return 0xF1; }
            else
            if (c == 'т') { return 0xF2; }
            else
            if (c == 'у') { return 0xF3; }
            else
            if (c == 'ф') { return 0xF4; }
            else
            if (c == 'х') { return 0xF5; }
            else
            if (c == 'ц') { return 0xF6; }
            else
            if (c == 'ч') { return 0xF7; }
            else
            if (c == 'ш') { return 0xF8; }
            else
            if (c == 'щ') { return 0xF9; }
            else
            if (c == 'ъ') { return 0xFA; }
            else
            if (c == 'ы') { return 0xFB; }
            else
            if (c == 'ь') { return 0xFC; }
            else
            if (c == 'э') { return 0xFD; }
            else
            if (c == 'ю') { return 0xFE; }
            else
            if (c == 'я') { return 0xFF; }

            // This is the fallback for any character not listed. It shares code 0 with 'À', so
            // after conversion such characters cannot be told apart from 'À' or from each other.
            return 0;
        }

        /// <summary>
        /// Turns a code back into a character through a comparison chain that pairs codes and
        /// characters as charToInt does, so a code produced by charToInt converts back to its
        /// character. Only the values 0 to 255 are matched.
        /// </summary>
        private static char intToChar(int code)
        {
            // SimpleEncrypt only passes codes from 0 to 255, produced by XOR, so for its calls one
            // of these branches always matches.
            if (code == 0x00) { return 'À'; }
            else
            if (code == 0x01) { return 'Á'; }
            else
            if (code == 0x02) { return 'Â'; }
            else
            if (code == 0x03) { return 'Ã'; }
            else
            if (code == 0x04) { return 'Ä'; }
            else
            if (code == 0x05) { return 'Å'; }
            else
            if (code == 0x06) { return 'Æ'; }
            else
            if (code == 0x07) { return 'Ç'; }
            else
            if (code == 0x08) { return 'È'; }
            else
            if (code == 0x09) { return 'É'; }
            else
            if (code == 0x0A) { return 'Ê'; }
            else
            if (code == 0x0B) { return 'Ë'; }
            else
            if (code == 0x0C) { return 'Ì'; }
            else
            if (code == 0x0D) { return 'Í'; }
            else
            if (code == 0x0E) { return 'Î'; }
            else
            if (code == 0x0F) { return 'Ï'; }
            else
            if (code == 0x10) { return 'Ð'; }
            else
            if (code == 0x11) { return 'Ñ'; }
            else
            if (code == 0x12) { return 'Ò'; }
            else
            if (code == 0x13) { return 'Ó'; }
            else
            if (code == 0x14) { return 'Ô'; }
            else
            if (code == 0x15) { return 'Õ'; }
            else
            if (code == 0x16) { return 'Ö'; }
            else
            if (code == 0x17) { return 'Ù'; }
            else
            if (code == 0x18) { return 'Ú'; }
            else
            if (code == 0x19) { return 'Û'; }
            else
            if (code == 0x1A) { return 'Ü'; }
            else
            if (code == 0x1B) { return 'Ý'; }
            else
            if (code == 0x1C) { return 'Þ'; }
            else
            if (code == 0x1D) { return 'ß'; }
            else
            if (code == 0x1E) { return 'à'; }
            else
            if (code == 0x1F) { return 'á'; }
            else
            if (code == 0x20) { return ' '; }
            else
            if (code == 0x21) { return '!'; }
            else
            if (code == 0x22) { return '"'; }
            else
            if (code == 0x23) { return '#'; }
            else
            if (code == 0x24) { return '$'; }
            else
            if (code == 0x25) { return '%'; }
            else
            if (code == 0x26) { return 'â'; }
            else
            if (code == 0x27) { return '\''; }
            else
            if (code == 0x28) { return '('; }
            else
            if (code == 0x29) { return ')'; }
            else
            if (code == 0x2A) { return '*'; }
            else
            if (code == 0x2B) { return '+'; }
            else
            if (code == 0x2C) { return ','; }
            else
            if (code == 0x2D) { return '-'; }
            else
            if (code == 0x2E) { return '.'; }
            else
            if (code == 0x2F) { return '/'; }
            else
            if (code == 0x30) { return '0'; }
            else
            if (code == 0x31) { return '1'; }
            else
            if (code == 0x32) { return '2'; }
            else
            if (code == 0x33) { return '3'; }
            else
            if (code == 0x34) { return '4'; }
            else
            if (code == 0x35) { return '5'; }
            else
            if (code == 0x36) { return '6'; }
            else
            if (code == 0x37) { return '7'; }
            else
            if (code == 0x38) { return '8'; }
            else
            if (code == 0x39) { return '9'; }
            else
            if (code == 0x3A) { return ':'; }
            else
            if (code == 0x3B) { return ';'; }
            else
            if (code == 0x3C) { return 'ë'; }
            else
            if (code == 0x3D) { return '='; }
            else
            if (code == 0x3E) { return 'õ'; }
            else
            if (code == 0x3F) { return '?'; }
            else
            if (code == 0x40) { return '@'; }
            else
            if (code == 0x41) { return 'A'; }
            else
            if (code == 0x42) { return 'B'; }
            else
            if (code == 0x43) { return 'C'; }
            else
            if (code == 0x44) { return 'D'; }
            else
            if (code == 0x45) { return 'E'; }
            else
            if (code == 0x46) { return 'F'; }
            else
            if (code == 0x47) { return 'G'; }
            else
            if (code == 0x48) { return 'H'; }
            else
            if (code == 0x49) { return 'I'; }
            else
            if (code == 0x4A) { return 'J'; }
            else
            if (code == 0x4B) { return 'K'; }
            else
            if (code == 0x4C) { return 'L'; }
            else
            if (code == 0x4D) { return 'M'; }
            else
            if (code == 0x4E) { return 'N'; }
            else
            if (code == 0x4F) { return 'O'; }
            else
            if (code == 0x50) { return 'P'; }
            else
            if (code == 0x51) { return 'Q'; }
            else
            if (code == 0x52) { return 'R'; }
            else
            if (code == 0x53) { return 'S'; }
            else
            if (code == 0x54) { return 'T'; }
            else
            if (code == 0x55) { return 'U'; }
            else
            if (code == 0x56) { return 'V'; }
            else
            if (code == 0x57) { return 'W'; }
            else
            if (code == 0x58) { return 'X'; }
            else
            if (code == 0x59) { return 'Y'; }
            else
            if (code == 0x5A) { return 'Z'; }
            else
            if (code == 0x5B) { return '['; }
            else
            if (code == 0x5C) { return '\\'; }
            else
            if (code == 0x5D) { return ']'; }
            else
            if (code == 0x5E) { return '^'; }
            else
            if (code == 0x5F) { return '_'; }
            else
            if (code == 0x60) { return '`'; }
            else
            if (code == 0x61) { return 'a'; }
            else
            if (code == 0x62) { return 'b'; }
            else
            if (code == 0x63) { return 'c'; }
            else
            if (code == 0x64) { return 'd'; }
            else
            if (code == 0x65) { return 'e'; }
            else
            if (code == 0x66) { return 'f'; }
            else
            if (code == 0x67) { return 'g'; }
            else
            if (code == 0x68) { return 'h'; }
            else
            if (code == 0x69) { return 'i'; }
            else
            if (code == 0x6A) { return 'j'; }
            else
            if (code == 0x6B) { return 'k'; }
            else
            if (code == 0x6C) { return 'l'; }
            else
            if (code == 0x6D) { return 'm'; }
            else
            if (code == 0x6E) { return 'n'; }
            else
            if (code == 0x6F) { return 'o'; }
            else
            if (code == 0x70) { return 'p'; }
            else
            if (code == 0x71) { return 'q'; }
            else
            if (code == 0x72) { return 'r'; }
            else
            if (code == 0x73) { return 's'; }
            else
            if (code == 0x74) { return 't'; }
            else
            if (code == 0x75) { return 'u'; }
            else
            if (code == 0x76) { return 'v'; }
            else
            if (code == 0x77) { return 'w'; }
            else
            if (code == 0x78) { return 'x'; }
            else
            if (code == 0x79) { return 'y'; }
            else
            if (code == 0x7A) { return 'z'; }
            else
            if (code == 0x7B) { return '{'; }
            else
            if (code == 0x7C) { return '|'; }
            else
            if (code == 0x7D) { return '}'; }
            else
            if (code == 0x7E) { return '~'; }
            else
            if (code == 0x7F) { return 'Ø'; }
            else
            if (code == 0x80) { return 'Ђ'; }
            else
            if (code == 0x81) { return 'Ѓ'; }
            else
            if (code == 0x82) { return '‚'; }
            else
            if (code == 0x83) { return 'ѓ'; }
            else
            if (code == 0x84) { return '„'; }
            else
            if (code == 0x85) { return '…'; }
            else
            if (code == 0x86) { return '†'; }
            else
            if (code == 0x87) { return '‡'; }
            else
            if (code == 0x88) { return '€'; }
            else
            if (code == 0x89) { return '‰'; }
            else
            if (code == 0x8A) { return 'Љ'; }
            else
            if (code == 0x8B) { return '‹'; }
            else
            if (code == 0x8C) { return 'Њ'; }
            else
            if (code == 0x8D) { return 'Ќ'; }
            else
            if (code == 0x8E) { return 'Ћ'; }
            else
            if (code == 0x8F) { return 'Џ'; }
            else
            if (code == 0x90) { return 'ђ'; }
            else
            if (code == 0x91) { return '‘'; }
            else
            if (code == 0x92) { return '’'; }
            else
            if (code == 0x93) { return '“'; }
            else
            if (code == 0x94) { return '”'; }
            else
            if (code == 0x95) { return '•'; }
            else
            if (code == 0x96) { return '–'; }
            else
            if (code == 0x97) { return '—'; }
            else
            if (code == 0x98) { return 'ã'; }
            else
            if (code == 0x99) { return '™'; }
            else
            if (code == 0x9A) { return 'љ'; }
            else
            if (code == 0x9B) { return '›'; }
            else
            if (code == 0x9C) { return 'њ'; }
            else
            if (code == 0x9D) { return 'ќ'; }
            else
            if (code == 0x9E) { return 'ћ'; }
            else
            if (code == 0x9F) { return 'џ'; }
            else
            if (code == 0xA0) { return '\u00A0'; }
            else
            if (code == 0xA1) { return 'Ў'; }
            else
            if (code == 0xA2) { return 'ў'; }
            else
            if (code == 0xA3) { return 'Ј'; }
            else
            if (code == 0xA4) { return '¤'; }
            else
            if (code == 0xA5) { return 'Ґ'; }
            else
            if (code == 0xA6) { return '¦'; }
            else
            if (code == 0xA7) { return '§'; }
            else
            if (code == 0xA8) { return 'Ё'; }
            else
            if (code == 0xA9) { return '©'; }
            else
            if (code == 0xAA) { return 'Є'; }
            else
            if (code == 0xAB) { return '«'; }
            else
            if (code == 0xAC) { return '¬'; }
            else
            if (code == 0xAD) { return 'ä'; }
            else
            if (code == 0xAE) { return '®'; }
            else
            if (code == 0xAF) { return 'Ї'; }
            else
            if (code == 0xB0) { return '°'; }
            else
            if (code == 0xB1) { return '±'; }
            else
            if (code == 0xB2) { return 'І'; }
            else
            if (code == 0xB3) { return 'і'; }
            else
            if (code == 0xB4) { return 'ґ'; }
            else
            if (code == 0xB5) { return 'µ'; }
            else
            if (code == 0xB6) { return '¶'; }
            else
            if (code == 0xB7) { return '·'; }
            else
            if (code == 0xB8) { return 'ё'; }
            else
            if (code == 0xB9) { return '№'; }
            else
            if (code == 0xBA) { return 'є'; }
            else
            if (code == 0xBB) { return '»'; }
            else
            if (code == 0xBC) { return 'ј'; }
            else
            if (code == 0xBD) { return 'Ѕ'; }
            else
            if (code == 0xBE) { return 'ѕ'; }
            else
            if (code == 0xBF) { return 'ї'; }
            else
            if (code == 0xC0) { return 'А'; }
            else
            if (code == 0xC1) { return 'Б'; }
            else
            if (code == 0xC2) { return 'В'; }
            else
            if (code == 0xC3) { return 'Г'; }
            else
            if (code == 0xC4) { return 'Д'; }
            else
            if (code == 0xC5) { return 'Е'; }
            else
            if (code == 0xC6) { return 'Ж'; }
            else
            if (code == 0xC7) { return 'З'; }
            else
            if (code == 0xC8) { return 'И'; }
            else
            if (code == 0xC9) { return 'Й'; }
            else
            if (code == 0xCA) { return 'К'; }
            else
            if (code == 0xCB) { return 'Л'; }
            else
            if (code == 0xCC) { return 'М'; }
            else
            if (code == 0xCD) { return 'Н'; }
            else
            if (code == 0xCE) { return 'О'; }
            else
            if (code == 0xCF) { return 'П'; }
            else
            if (code == 0xD0) { return 'Р'; }
            else
            if (code == 0xD1) { return 'С'; }
            else
            if (code == 0xD2) { return 'Т'; }
            else
            if (code == 0xD3) { return 'У'; }
            else
            if (code == 0xD4) { return 'Ф'; }
            else
            if (code == 0xD5) { return 'Х'; }
            else
            if (code == 0xD6) { return 'Ц'; }
            else
            if (code == 0xD7) { return 'Ч'; }
            else
            if (code == 0xD8) { return 'Ш'; }
            else
            if (code == 0xD9) { return 'Щ'; }
            else
            if (code == 0xDA) { return 'Ъ'; }
            else
            if (code == 0xDB) { return 'Ы'; }
            else
            if (code == 0xDC) { return 'Ь'; }
            else
            if (code == 0xDD) { return 'Э'; }
            else
            if (code == 0xDE) { return 'Ю'; }
            else
            if (code == 0xDF) { return 'Я'; }
            else
            if (code == 0xE0) { return 'а'; }
            else
            if (code == 0xE1) { return 'б'; }
            else
            if (code == 0xE2) { return 'в'; }
            else
            if (code == 0xE3) { return 'г'; }
            else
            if (code == 0xE4) { return 'д'; }
            else
            if (code == 0xE5) { return 'е'; }
            else
            if (code == 0xE6) { return 'ж'; }
            else
            if (code == 0xE7) { return 'з'; }
            else
            if (code == 0xE8) { return 'и'; }
            else
            if (code == 0xE9) { return 'й'; }
            else
            if (code == 0xEA) { return 'к'; }
            else
            if (code == 0xEB) { return 'л'; }
            else
            if (code == 0xEC) { return 'м'; }
            else
            if (code == 0xED) { return 'н'; }
            else
            if (code == 0xEE) { return 'о'; }
            else
            if (code == 0xEF) { return 'п'; }
            else
            if (code == 0xF0) { return 'р'; }
            else
            if (code == 0xF1) { return 'с'; }
            else
            if (code == 0xF2) { return 'т'; }
            else
            if (code == 0xF3) { return 'у'; }
            else
            if (code == 0xF4) { return 'ф'; }
            else
            if (code == 0xF5) { return 'х'; }
            else
            if (code == 0xF6) { return 'ц'; }
            else
            if (code == 0xF7) { return 'ч'; }
            else
            if (code == 0xF8) { return 'ш'; }
            else
            if (code == 0xF9) { return 'щ'; }
            else
            if (code == 0xFA) { return 'ъ'; }
            else
            if (code == 0xFB) { return 'ы'; }
            else
            if (code == 0xFC) { return 'ь'; }
            else
            if (code == 0xFD) { return 'э'; }
            else
            if (code == 0xFE) { return 'ю'; }
            else
            if (code == 0xFF) { return 'я'; }

            // This is returned for codes outside 0 to 255. It is the digit zero, not the character
            // for code 0, which is 'À'.
            return '0';
        }

        /// <summary>
        /// Returns 2 raised to the power x by doubling 1 x times. An x of 0 or less gives 1. XOR
        /// calls it only with 0 to 7, which gives the bit weights 1 through 128. For x = 3 the
        /// value goes 1, 2, 4, 8.
        /// </summary>
        private static int dveNaXta(int x)
        {
            int x1 = 1;
            // The loop runs x times, so the cost grows with x, though XOR never asks for more than
            // seven doublings.
            for (int i = 0; i < x; i++)
            {
                x1 *= 2;
            }

            return x1;
        }
    }
}
