/*
 * Serves a fixed set of text entries as static string properties. Each property asks one shared
 * ResourceManager for a single key and turns a missing entry into an empty string. Every getter
 * goes through the ResourceManager property, which builds the manager on the first read and reuses
 * it afterwards, and then calls GetString with the static resourceCulture field. The cached
 * manager and that culture value are the only shared state. Setting Culture changes every later
 * lookup for the whole process, while leaving it null lets each lookup follow the reading thread's
 * CurrentUICulture. No call order is required, because the first read of any property creates the
 * manager.
 */
namespace QuariZo.ResxProvider.Strings {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXResourceManager", "1.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resources {
        
        /// <summary>
        /// Holds the one ResourceManager shared by every property in the class. It stays null until
        /// the first read of ResourceManager and then keeps that same instance for the life of the
        /// process. Nothing here ever resets or replaces it after it is set, so the base name and
        /// assembly chosen on that first read apply to every later lookup.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// The culture passed to every GetString call below. It defaults to null, and
        /// ResourceManager.GetString treats a null culture as the current thread's
        /// CurrentUICulture, so until Culture is assigned each lookup follows the thread that reads
        /// the property. Because the field is static, one assignment affects every thread and every
        /// property at once.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// The constructor is internal and the class has no instance members, so an instance gives
        /// access to nothing; every string is reached through the static properties. The
        /// suppression attribute silences the analyzer rule about private code that is never
        /// called, which would otherwise fire when no code creates an instance.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUnusedPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            // Creates the manager on the first read and returns the cached one afterwards, so
            // construction cost is paid once however many string properties are read.
            get {
                // ReferenceEquals compares directly against null without using any overloaded
                // equality operator, so the check depends only on whether the field has been
                // assigned yet.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the manifest name of the embedded resources in the
                    // assembly taken from typeof(Resources), which is also where satellite
                    // assemblies for other cultures are looked for relative to. If neither the
                    // requested culture nor the neutral resources can be found under that name,
                    // GetString throws MissingManifestResourceException, and no property here
                    // catches it. The null-coalescing after each lookup handles only a missing
                    // key, not missing resources.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuariZo.ResxProvider.Strings.Resources", typeof(Resources).Assembly);
                    // After this store, later reads skip construction. The manager also caches the
                    // resource set it loads for each culture, so repeated lookups in one culture
                    // do not reload resources from the assembly.
                    resourceMan = temp;
                }
                // Returns the same instance that every string property uses. A caller can use it
                // to read keys that have no property in this class, with the same culture
                // fallback, though such a call passes its own culture argument rather than
                // resourceCulture.
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            // Returns null until something assigns Culture. A null result therefore means that
            // lookups follow each thread's CurrentUICulture rather than a fixed culture.
            get {
                return resourceCulture;
            }
            // A new value takes effect only on the next property read. Strings that were read
            // earlier and stored or shown elsewhere keep their old text, because this class raises
            // no notification when the culture changes. Assigning null returns every lookup to the
            // per-thread CurrentUICulture.
            set {
                // No check is made on the value. Any CultureInfo is accepted, and a culture
                // without matching satellite resources falls back through its parent cultures to
                // the neutral resources instead of failing.
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// The key passed to GetString is the same text as the property name, including the leading
        /// underscore. An identifier that begins with a digit would not compile, so the property
        /// name cannot drop the underscore, and the resource entry must carry it too for the lookup
        /// to match.
        /// </summary>
        public static string _1_3_6_1_4_1_311_10_3_12 {
            get {
                // GetString returns null when the chosen culture, its parents and the neutral
                // resources all lack this key, and the ?? turns that into an empty string, so
                // callers get text and never null. If the entry exists but holds an object that is
                // not a string, GetString throws InvalidOperationException instead, and that
                // exception propagates from the getter.
                return ResourceManager.GetString("_1_3_6_1_4_1_311_10_3_12", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Like every property here, this getter stores nothing itself and looks the key up on each
        /// read. Reading it twice with a change of Culture in between can therefore return two
        /// different strings.
        /// </summary>
        public static string _1_3_6_1_4_1_311_60_2_1_3 {
            get {
                // Worked case: Culture is null and the thread UI culture is a specific culture
                // whose satellite resources lack this key. GetString then tries that culture's
                // parent, then the neutral resources. If the neutral resources have the key, that
                // text is returned; if not, null comes back and becomes an empty string here.
                return ResourceManager.GetString("_1_3_6_1_4_1_311_60_2_1_3", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Keys that share a long prefix, like this one and the two above, are unrelated entries as
        /// far as ResourceManager is concerned. It does no prefix or partial matching, so each one
        /// needs its own line in the resource file.
        /// </summary>
        public static string _1_3_6_1_5_5_7_3_2 {
            get {
                return ResourceManager.GetString("_1_3_6_1_5_5_7_3_2", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The digit groups in this key are plain characters to the lookup. Nothing here parses or
        /// interprets them, so a key whose groups differ from these by a single character is a
        /// different entry.
        /// </summary>
        public static string _1_3_6_1_5_5_7_3_4 {
            get {
                return ResourceManager.GetString("_1_3_6_1_5_5_7_3_4", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Keys in this block are compared as whole strings. _2_5_4_10 and a hypothetical _2_5_4_1
        /// would be separate entries, and neither lookup could return the other's text.
        /// </summary>
        public static string _2_5_4_10 {
            get {
                return ResourceManager.GetString("_2_5_4_10", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Because lookups are by exact key, renaming this property changes nothing at runtime, but
        /// changing the string literal inside it makes GetString miss the entry and the property
        /// return an empty string.
        /// </summary>
        public static string _2_5_4_11 {
            get {
                return ResourceManager.GetString("_2_5_4_11", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Reading this property when the resources are missing from the assembly throws rather
        /// than returning an empty string. The fallback to an empty string covers only a key that
        /// is absent from otherwise loadable resources.
        /// </summary>
        public static string _2_5_4_12 {
            get {
                return ResourceManager.GetString("_2_5_4_12", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The return type is string regardless of the key name. A caller that needs another type
        /// must convert the text itself.
        /// </summary>
        public static string _2_5_4_15 {
            get {
                return ResourceManager.GetString("_2_5_4_15", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Each digit-named getter is independent. None of them depends on another having been read
        /// first, and they share only the manager and the culture field.
        /// </summary>
        public static string _2_5_4_17 {
            get {
                return ResourceManager.GetString("_2_5_4_17", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// In this digit-named block, _2_5_4_3 comes after _2_5_4_17 because the members follow
        /// ordinal character order, where '1' sorts before '3'. The lookups do not depend on member
        /// order, so a new property can be placed anywhere in the class.
        /// </summary>
        public static string _2_5_4_3 {
            get {
                return ResourceManager.GetString("_2_5_4_3", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The culture argument is read from the field at the moment of each call. A Culture
        /// assignment made on another thread between two reads of this property can change which
        /// translation the second read returns.
        /// </summary>
        public static string _2_5_4_4 {
            get {
                return ResourceManager.GetString("_2_5_4_4", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// _2_5_4_42 sits directly after _2_5_4_4 under the same ordinal ordering. Nothing compares
        /// the two keys numerically, so their order in the file has no effect on lookup.
        /// </summary>
        public static string _2_5_4_42 {
            get {
                return ResourceManager.GetString("_2_5_4_42", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// An empty result here cannot show whether the key is missing or the resource entry holds
        /// an empty value. Both cases reach the caller as an empty string.
        /// </summary>
        public static string _2_5_4_43 {
            get {
                return ResourceManager.GetString("_2_5_4_43", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// When Culture names a culture that is both specific and has a satellite containing this
        /// key, that satellite's text is returned without consulting the neutral resources.
        /// </summary>
        public static string _2_5_4_44 {
            get {
                return ResourceManager.GetString("_2_5_4_44", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Default lookups are case-sensitive, since IgnoreCase stays false on this manager and
        /// nothing in the class changes it. Letters in the key must therefore match the resource
        /// entry exactly; this particular key has only digits and underscores, so only those
        /// characters must match.
        /// </summary>
        public static string _2_5_4_5 {
            get {
                return ResourceManager.GetString("_2_5_4_5", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Like its neighbours, this property asks for a single key. Any joining of several such
        /// strings happens in the callers.
        /// </summary>
        public static string _2_5_4_6 {
            get {
                return ResourceManager.GetString("_2_5_4_6", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// _2_5_4_65 follows _2_5_4_6 for the same ordinal reason as _2_5_4_42 follows _2_5_4_4.
        /// Inserting a new entry out of this order affects neither lookup nor behaviour.
        /// </summary>
        public static string _2_5_4_65 {
            get {
                return ResourceManager.GetString("_2_5_4_65", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The getter has no side effects beyond possibly creating the shared manager on the first
        /// read, so it can be read as often as needed, for example from data binding, without
        /// changing state.
        /// </summary>
        public static string _2_5_4_7 {
            get {
                return ResourceManager.GetString("_2_5_4_7", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// A resource entry added under this key in one satellite only affects readers whose
        /// effective culture reaches that satellite. All other readers keep getting the neutral
        /// text or an empty string.
        /// </summary>
        public static string _2_5_4_8 {
            get {
                return ResourceManager.GetString("_2_5_4_8", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// No trimming or formatting is applied. Whatever whitespace or placeholder syntax the
        /// resource value contains is returned unchanged.
        /// </summary>
        public static string _2_5_4_9 {
            get {
                return ResourceManager.GetString("_2_5_4_9", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The last member of the digit-named block. The named entries that follow use the same
        /// lookup path and the same null-to-empty rule.
        /// </summary>
        public static string _2_5_4_97 {
            get {
                return ResourceManager.GetString("_2_5_4_97", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string AboutView_TItle {
            get {
                return ResourceManager.GetString("AboutView_TItle", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Adding a text entry takes both a resource key and a matching getter like this one. A key
        /// that has no getter can still be read through ResourceManager.GetString directly.
        /// </summary>
        public static string AddressInfo_AddAddressToReq_Header {
            get {
                return ResourceManager.GetString("AddressInfo_AddAddressToReq_Header", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Header and placeholder texts are separate keys. A translation may supply one without the
        /// other, and the missing one then falls back through parent cultures to the neutral text,
        /// never to its paired key.
        /// </summary>
        public static string AddressInfo_City_Header {
            get {
                return ResourceManager.GetString("AddressInfo_City_Header", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// A placeholder that resolves to an empty string is indistinguishable from one that was
        /// never defined, so an input field would simply show no hint text.
        /// </summary>
        public static string AddressInfo_City_Placeholder {
            get {
                return ResourceManager.GetString("AddressInfo_City_Placeholder", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Each getter passes resourceCulture explicitly rather than relying on the thread culture
        /// directly. When Culture is set, the reading thread's UI culture has no influence on the
        /// result.
        /// </summary>
        public static string AddressInfo_Province_Header {
            get {
                return ResourceManager.GetString("AddressInfo_Province_Header", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string AddressInfo_Province_Placeholder {
            get {
                return ResourceManager.GetString("AddressInfo_Province_Placeholder", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Properties in this group share a prefix only by naming. The lookup sees each full key as
        /// an opaque string with no grouping.
        /// </summary>
        public static string AddressInfo_Street_Header {
            get {
                return ResourceManager.GetString("AddressInfo_Street_Header", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string AddressInfo_Street_Placeholder {
            get {
                return ResourceManager.GetString("AddressInfo_Street_Placeholder", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The key is a single case-sensitive string, so StreetNumber and a differently cased
        /// Streetnumber would be two separate entries.
        /// </summary>
        public static string AddressInfo_StreetNumber_Header {
            get {
                return ResourceManager.GetString("AddressInfo_StreetNumber_Header", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string AddressInfo_StreetNumber_Placeholder {
            get {
                return ResourceManager.GetString("AddressInfo_StreetNumber_Placeholder", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// A title key is looked up exactly like the header and placeholder keys around it. Nothing
        /// marks it as different in kind.
        /// </summary>
        public static string AddressInfo_Title {
            get {
                return ResourceManager.GetString("AddressInfo_Title", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string AddressInfo_ZipCode_Header {
            get {
                return ResourceManager.GetString("AddressInfo_ZipCode_Header", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// This is the last key of its group in the file, but file position is irrelevant to
        /// lookup; removing or reordering getters changes no other property's result.
        /// </summary>
        public static string AddressInfo_ZipCode_Placeholder {
            get {
                return ResourceManager.GetString("AddressInfo_ZipCode_Placeholder", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The returned text depends on the active culture and so differs between languages. Code
        /// that needs a stable identifier cannot use this value as one.
        /// </summary>
        public static string Alias_SecureStoreCSP {
            get {
                return ResourceManager.GetString("Alias_SecureStoreCSP", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string Alias_SmartCardCng {
            get {
                return ResourceManager.GetString("Alias_SmartCardCng", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Alias_Winstore and CreateRequestVMBase_Winstore further down are different keys. Each
        /// resolves only to its own entry, even if the resources give them the same text.
        /// </summary>
        public static string Alias_Winstore {
            get {
                return ResourceManager.GetString("Alias_Winstore", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Reading this property cannot report a resource-loading failure of its own. If the
        /// resources themselves are missing, the getter throws MissingManifestResourceException
        /// like any other property here.
        /// </summary>
        public static string App_ConfigPathsLoadErr {
            get {
                return ResourceManager.GetString("App_ConfigPathsLoadErr", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string App_LoadBaseConfigErr {
            get {
                return ResourceManager.GetString("App_LoadBaseConfigErr", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// App_LoadConfigPathsErr and App_ConfigPathsLoadErr above are distinct keys with their
        /// words in a different order. Each resolves only to its own entry.
        /// </summary>
        public static string App_LoadConfigPathsErr {
            get {
                return ResourceManager.GetString("App_LoadConfigPathsErr", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Every App_ key goes through the same lazily created manager. The first of them to be
        /// read, if nothing else has been, is the one that creates it.
        /// </summary>
        public static string App_LoadSpecificConfigErr {
            get {
                return ResourceManager.GetString("App_LoadSpecificConfigErr", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The message text is only returned here. Whether an address is actually valid is decided
        /// elsewhere, since this class performs no validation.
        /// </summary>
        public static string ApplicantData_Email_Invalid {
            get {
                return ResourceManager.GetString("ApplicantData_Email_Invalid", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ApplicantInfo_CommonName_Header {
            get {
                return ResourceManager.GetString("ApplicantInfo_CommonName_Header", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Header and placeholder pairs run through this whole group, and each half falls back on
        /// its own. One can resolve to translated text while the other resolves to neutral text
        /// under the same culture.
        /// </summary>
        public static string ApplicantInfo_CommonName_Placeholder {
            get {
                return ResourceManager.GetString("ApplicantInfo_CommonName_Placeholder", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ApplicantInfo_Country_Header {
            get {
                return ResourceManager.GetString("ApplicantInfo_Country_Header", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ApplicantInfo_Country_Placeholder {
            get {
                return ResourceManager.GetString("ApplicantInfo_Country_Placeholder", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Several ApplicantInfo_ keys are read with the same resourceCulture value, so a screen
        /// that reads them together without a Culture change in between gets a consistent language.
        /// </summary>
        public static string ApplicantInfo_DocumentType_Header {
            get {
                return ResourceManager.GetString("ApplicantInfo_DocumentType_Header", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ApplicantInfo_DocumentType_Placeholder {
            get {
                return ResourceManager.GetString("ApplicantInfo_DocumentType_Placeholder", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ApplicantInfo_DocumentValue_Header {
            get {
                return ResourceManager.GetString("ApplicantInfo_DocumentValue_Header", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ApplicantInfo_DocumentValue_Placeholder {
            get {
                return ResourceManager.GetString("ApplicantInfo_DocumentValue_Placeholder", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// No formatting is applied to the result. If the resource value holds composite-format
        /// placeholders, the caller must pass it to string.Format itself.
        /// </summary>
        public static string ApplicantInfo_Email_Header {
            get {
                return ResourceManager.GetString("ApplicantInfo_Email_Header", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ApplicantInfo_Email_Placeholder {
            get {
                return ResourceManager.GetString("ApplicantInfo_Email_Placeholder", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ApplicantInfo_FirstName_Header {
            get {
                return ResourceManager.GetString("ApplicantInfo_FirstName_Header", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The name mentions a maximum length, but the property type is string and nothing here
        /// enforces a limit. A caller wanting a number must parse the text, and parsing an empty
        /// result from a missing key with int.Parse would throw FormatException.
        /// </summary>
        public static string ApplicantInfo_FirstName_MaxLength {
            get {
                return ResourceManager.GetString("ApplicantInfo_FirstName_MaxLength", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ApplicantInfo_FirstName_Placeholder {
            get {
                return ResourceManager.GetString("ApplicantInfo_FirstName_Placeholder", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Whitespace and line breaks stored in the resource value come back unchanged, so
        /// multi-line help text keeps its layout as written in the resources.
        /// </summary>
        public static string ApplicantInfo_GenerationSpecs_Header {
            get {
                return ResourceManager.GetString("ApplicantInfo_GenerationSpecs_Header", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ApplicantInfo_GenerationSpecs_Placeholder {
            get {
                return ResourceManager.GetString("ApplicantInfo_GenerationSpecs_Placeholder", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Looking up a key that is absent costs a walk through the culture fallback chain on every
        /// read, because this class keeps no record of misses.
        /// </summary>
        public static string ApplicantInfo_Initials_Header {
            get {
                return ResourceManager.GetString("ApplicantInfo_Initials_Header", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ApplicantInfo_Initials_Placeholder {
            get {
                return ResourceManager.GetString("ApplicantInfo_Initials_Placeholder", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ApplicantInfo_LastName_Header {
            get {
                return ResourceManager.GetString("ApplicantInfo_LastName_Header", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// As with the first-name maximum-length key, this returns text, not an integer. Its value
        /// and its type are whatever the resource entry holds, converted to string by GetString or
        /// rejected with InvalidOperationException.
        /// </summary>
        public static string ApplicantInfo_LastName_MaxLength {
            get {
                return ResourceManager.GetString("ApplicantInfo_LastName_MaxLength", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ApplicantInfo_LastName_Placeholder {
            get {
                return ResourceManager.GetString("ApplicantInfo_LastName_Placeholder", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// A getter for each field label keeps the key string in one place. A misspelled key would
        /// still compile and would only show up at run time as empty text.
        /// </summary>
        public static string ApplicantInfo_PersonalIdNumber_Header {
            get {
                return ResourceManager.GetString("ApplicantInfo_PersonalIdNumber_Header", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ApplicantInfo_PersonalIdNumber_Placeholder {
            get {
                return ResourceManager.GetString("ApplicantInfo_PersonalIdNumber_Placeholder", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Pseudonym header text and ProfileTypes_Pseudonym further down are separate keys, so
        /// translating one leaves the other untouched.
        /// </summary>
        public static string ApplicantInfo_Pseudonym_Header {
            get {
                return ResourceManager.GetString("ApplicantInfo_Pseudonym_Header", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ApplicantInfo_Pseudonym_Placeholder {
            get {
                return ResourceManager.GetString("ApplicantInfo_Pseudonym_Placeholder", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// ApplicantInfo_Title differs from the ApplicantInfo_TitleAfter and TitleBefore keys below
        /// only by suffix, and exact-match lookup keeps all three apart.
        /// </summary>
        public static string ApplicantInfo_Title {
            get {
                return ResourceManager.GetString("ApplicantInfo_Title", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ApplicantInfo_TitleAfter_Header {
            get {
                return ResourceManager.GetString("ApplicantInfo_TitleAfter_Header", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ApplicantInfo_TitleAfter_Placeholder {
            get {
                return ResourceManager.GetString("ApplicantInfo_TitleAfter_Placeholder", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// TitleBefore and TitleAfter each have their own header and placeholder, so four separate
        /// entries are needed to cover both fields in every culture.
        /// </summary>
        public static string ApplicantInfo_TitleBefore_Header {
            get {
                return ResourceManager.GetString("ApplicantInfo_TitleBefore_Header", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ApplicantInfo_TitleBefore_Placeholder {
            get {
                return ResourceManager.GetString("ApplicantInfo_TitleBefore_Placeholder", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// A short key such as Bits shares the single key namespace of the resource file with every
        /// other entry. Any other entry with the same name would be the same resource.
        /// </summary>
        public static string Bits {
            get {
                return ResourceManager.GetString("Bits", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Btn_No and btn_NO_DONT_SHOW are distinct keys that differ in case and length. The
        /// case-sensitive lookup keeps them apart even where their prefixes match apart from letter
        /// case.
        /// </summary>
        public static string Btn_No {
            get {
                return ResourceManager.GetString("Btn_No", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The lowercase btn prefix is part of the key; the resource entry must use it exactly, or
        /// the lookup misses and returns an empty string.
        /// </summary>
        public static string btn_NO_DONT_SHOW {
            get {
                return ResourceManager.GetString("btn_NO_DONT_SHOW", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Btn_Yes, btn_YES_SHOW, MsgDialogsService_Yes and Yes near the end of the class are four
        /// independent keys. Changing the text of one leaves the others as they were.
        /// </summary>
        public static string Btn_Yes {
            get {
                return ResourceManager.GetString("Btn_Yes", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string btn_YES_SHOW {
            get {
                return ResourceManager.GetString("btn_YES_SHOW", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// BtnBack has no underscore after Btn, unlike Btn_No and Btn_Yes above. The lookup takes
        /// the key literally, so the resource name must follow this spelling too.
        /// </summary>
        public static string BtnBack {
            get {
                return ResourceManager.GetString("BtnBack", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string BtnContinue {
            get {
                return ResourceManager.GetString("BtnContinue", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// CANCEL is written in capitals, and a resource entry named Cancel would not satisfy it
        /// under the default case-sensitive comparison.
        /// </summary>
        public static string CANCEL {
            get {
                return ResourceManager.GetString("CANCEL", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The two CertificateInfo header keys differ only by two letters inside the name. Exact
        /// matching keeps them separate, so editing the wrong one in the resources affects only
        /// that one property.
        /// </summary>
        public static string CertificateInfo_IsIkMpsv_Header {
            get {
                return ResourceManager.GetString("CertificateInfo_IsIkMpsv_Header", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string CertificateInfo_IsSkIkMpsv_Header {
            get {
                return ResourceManager.GetString("CertificateInfo_IsSkIkMpsv_Header", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string CertificateInfo_Title {
            get {
                return ResourceManager.GetString("CertificateInfo_Title", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// CreateRequestView_ keys and the CreateRequestVMBase_ keys further down share a prefix
        /// but nothing else. Each resolves on its own, with no inheritance of text between them.
        /// </summary>
        public static string CreateRequestView_Csp {
            get {
                return ResourceManager.GetString("CreateRequestView_Csp", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string CreateRequestView_EnableKeyExport {
            get {
                return ResourceManager.GetString("CreateRequestView_EnableKeyExport", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string CreateRequestView_EnableStrongProtection {
            get {
                return ResourceManager.GetString("CreateRequestView_EnableStrongProtection", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string CreateRequestView_ExtendedKeyUsage {
            get {
                return ResourceManager.GetString("CreateRequestView_ExtendedKeyUsage", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// This key and the tooltip key below are read independently. A culture may translate the
        /// label but not the tooltip, and the tooltip then shows neutral text.
        /// </summary>
        public static string CreateRequestView_ChallengePassword {
            get {
                return ResourceManager.GetString("CreateRequestView_ChallengePassword", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string CreateRequestView_ChallengePasswordTooltip {
            get {
                return ResourceManager.GetString("CreateRequestView_ChallengePasswordTooltip", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string CreateRequestView_KeyInfo {
            get {
                return ResourceManager.GetString("CreateRequestView_KeyInfo", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The label text is returned as stored. Any key length shown next to it comes from
        /// elsewhere, since this class holds no values other than looked-up strings.
        /// </summary>
        public static string CreateRequestView_KeyLength {
            get {
                return ResourceManager.GetString("CreateRequestView_KeyLength", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string CreateRequestView_KeyUsage {
            get {
                return ResourceManager.GetString("CreateRequestView_KeyUsage", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string CreateRequestView_PageSubTitleText {
            get {
                return ResourceManager.GetString("CreateRequestView_PageSubTitleText", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Page title and subtitle keys are separate lookups. A missing subtitle entry yields an
        /// empty string while the title still shows.
        /// </summary>
        public static string CreateRequestView_PageTitle {
            get {
                return ResourceManager.GetString("CreateRequestView_PageTitle", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string CreateRequestView_SendZip {
            get {
                return ResourceManager.GetString("CreateRequestView_SendZip", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Nothing here checks that the resource values are non-empty. An entry deliberately stored
        /// as empty text is returned as empty text, exactly as a missing key would be.
        /// </summary>
        public static string CreateRequestView_SignatureAlgorithm {
            get {
                return ResourceManager.GetString("CreateRequestView_SignatureAlgorithm", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string CreateRequestView_SubsequentCertSubject {
            get {
                return ResourceManager.GetString("CreateRequestView_SubsequentCertSubject", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Part1 here and Part2 below are separate keys, each looked up on its own. Nothing in this
        /// class joins them, and either one can come back empty while the other has text.
        /// </summary>
        public static string CreateRequestVMBase_InvalidDataPart1 {
            get {
                return ResourceManager.GetString("CreateRequestVMBase_InvalidDataPart1", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The key is spelled InvlaidDataPArt2, unlike InvalidDataPart1 above. The resource entry
        /// must carry this exact spelling and casing, or this half of the pair returns an empty
        /// string.
        /// </summary>
        public static string CreateRequestVMBase_InvlaidDataPArt2 {
            get {
                return ResourceManager.GetString("CreateRequestVMBase_InvlaidDataPArt2", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string CreateRequestVMBase_Recommended {
            get {
                return ResourceManager.GetString("CreateRequestVMBase_Recommended", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Compared with Alias_SmartCardCng and SelectCertificateView_OnSmartCard, this is another
        /// independent key. Their shared wording in names does not share text.
        /// </summary>
        public static string CreateRequestVMBase_SmartCard {
            get {
                return ResourceManager.GetString("CreateRequestVMBase_SmartCard", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string CreateRequestVMBase_Winstore {
            get {
                return ResourceManager.GetString("CreateRequestVMBase_Winstore", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// DATA_ENCIPHERMENT and Ku_DATA_ENCIPHERMENT_Tooltip are distinct entries. One can be
        /// translated while the other falls back to neutral text.
        /// </summary>
        public static string DATA_ENCIPHERMENT {
            get {
                return ResourceManager.GetString("DATA_ENCIPHERMENT", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string DECIPHER_ONLY {
            get {
                return ResourceManager.GetString("DECIPHER_ONLY", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Dev, together with Prod and Test further down, are three very short keys read the same
        /// way as all others. They carry no configuration effect here, since each getter only
        /// returns looked-up text.
        /// </summary>
        public static string Dev {
            get {
                return ResourceManager.GetString("Dev", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The title is resolved at the moment of reading. A wait dialog that reads it before a
        /// Culture change keeps the old language until it reads again.
        /// </summary>
        public static string DialogWait_Title {
            get {
                return ResourceManager.GetString("DialogWait_Title", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string DIGITAL_SIGNATURE {
            get {
                return ResourceManager.GetString("DIGITAL_SIGNATURE", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Tooltip keys in this group all end in _Tooltip with that casing. Ku_ keys further down
        /// use the same suffix, and FinishRenewalView has a ToolTip variant with a capital T, which
        /// is a different spelling that must match its own entry.
        /// </summary>
        public static string Eku_EmailProtection_Tooltip {
            get {
                return ResourceManager.GetString("Eku_EmailProtection_Tooltip", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string Eku_MsDocumentSigning_Tooltip {
            get {
                return ResourceManager.GetString("Eku_MsDocumentSigning_Tooltip", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string Eku_MsSmartCardLogon_Tooltip {
            get {
                return ResourceManager.GetString("Eku_MsSmartCardLogon_Tooltip", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Each extended-key-usage tooltip is an independent string. Adding another usage needs a
        /// new key and a new getter; nothing enumerates these properties automatically.
        /// </summary>
        public static string Eku_TlsWebClientAuth_Tooltip {
            get {
                return ResourceManager.GetString("Eku_TlsWebClientAuth_Tooltip", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string Eku_TlsWebServerAuth_Tooltip {
            get {
                return ResourceManager.GetString("Eku_TlsWebServerAuth_Tooltip", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ENCIPHER_ONLY {
            get {
                return ResourceManager.GetString("ENCIPHER_ONLY", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// FinishRenewalView_ keys sit apart from FinishRenewalVM_ and FinishRenewalVMBase_ keys
        /// only by prefix. No lookup falls from one prefix to another.
        /// </summary>
        public static string FinishRenewalView_PageSubTitleText {
            get {
                return ResourceManager.GetString("FinishRenewalView_PageSubTitleText", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string FinishRenewalView_PageTitle {
            get {
                return ResourceManager.GetString("FinishRenewalView_PageTitle", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string FinishRenewalView_RequestInPemFormat {
            get {
                return ResourceManager.GetString("FinishRenewalView_RequestInPemFormat", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string FinishRenewalView_Save {
            get {
                return ResourceManager.GetString("FinishRenewalView_Save", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// This key ends in Tooltip while the SignAndSave key below ends in ToolTip. Each resource
        /// entry must copy its own casing exactly.
        /// </summary>
        public static string FinishRenewalView_SaveAndSendTooltip {
            get {
                return ResourceManager.GetString("FinishRenewalView_SaveAndSendTooltip", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string FinishRenewalView_SignAndSave {
            get {
                return ResourceManager.GetString("FinishRenewalView_SignAndSave", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The capital T in ToolTip belongs to this key alone. Renaming it in the resources without
        /// updating the literal here makes the property return an empty string.
        /// </summary>
        public static string FinishRenewalView_SignAndSaveToolTip {
            get {
                return ResourceManager.GetString("FinishRenewalView_SignAndSaveToolTip", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string FinishRenewalView_SignAndSend {
            get {
                return ResourceManager.GetString("FinishRenewalView_SignAndSend", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// FinishRenewalVM_ReqSaved and SaveRequestVM_ReqSaved further down are separate keys, so
        /// they can show different texts even though their endings match.
        /// </summary>
        public static string FinishRenewalVM_ReqSaved {
            get {
                return ResourceManager.GetString("FinishRenewalVM_ReqSaved", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string FinishRenewalVM_ShowSaveFileDialogAsync_DialogTitle {
            get {
                return ResourceManager.GetString("FinishRenewalVM_ShowSaveFileDialogAsync_DialogTitle", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The message text is only returned here. Any error details appended to it come from the
        /// caller, because this getter takes no arguments.
        /// </summary>
        public static string FinishRenewalVMBase_FinishRenewalAsync_CAAnswerError {
            get {
                return ResourceManager.GetString("FinishRenewalVMBase_FinishRenewalAsync_CAAnswerError", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string FinishRenewalVMBase_FinishRenewalAsync_EnterPinFromOldCard {
            get {
                return ResourceManager.GetString("FinishRenewalVMBase_FinishRenewalAsync_EnterPinFromOldCard", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Progress and error messages in this group each need their own key. A missing progress
        /// text returns empty rather than falling back to a related key such as the error text.
        /// </summary>
        public static string FinishRenewalVMBase_FinishRenewalAsync_RequestReceived {
            get {
                return ResourceManager.GetString("FinishRenewalVMBase_FinishRenewalAsync_RequestReceived", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string FinishRenewalVMBase_FinishRenewalAsync_SaveRequestToFileError {
            get {
                return ResourceManager.GetString("FinishRenewalVMBase_FinishRenewalAsync_SaveRequestToFileError", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string FinishRenewalVMBase_FinishRenewalAsync_SigningRequest {
            get {
                return ResourceManager.GetString("FinishRenewalVMBase_FinishRenewalAsync_SigningRequest", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// SignRequestError and SendRequestError below are distinct entries. Exact matching ensures
        /// one cannot stand in for the other.
        /// </summary>
        public static string FinishRenewalVMBase_FinishRenewalAsync_SignRequestError {
            get {
                return ResourceManager.GetString("FinishRenewalVMBase_FinishRenewalAsync_SignRequestError", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string FinishRenewalVMBase_SendRequestAsync_SendingRequest {
            get {
                return ResourceManager.GetString("FinishRenewalVMBase_SendRequestAsync_SendingRequest", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string FinishRenewalVMBase_SendRequestAsync_SendRequestError {
            get {
                return ResourceManager.GetString("FinishRenewalVMBase_SendRequestAsync_SendRequestError", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The result is plain text. Showing it as a question with choices happens outside this
        /// class, which only returns the string.
        /// </summary>
        public static string FinishRenewalVMBase_SendRequestAsync_ShowRequestProcessingStateQuestion {
            get {
                return ResourceManager.GetString("FinishRenewalVMBase_SendRequestAsync_ShowRequestProcessingStateQuestion", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The lowercase part in part1 and part2 is part of each key, unlike the capitalised Part
        /// suffixes elsewhere. Both casings must be copied exactly into the resource file.
        /// </summary>
        public static string CheckUpdate_ButtonClick_part1 {
            get {
                return ResourceManager.GetString("CheckUpdate_ButtonClick_part1", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// part2 resolves independently of part1. A culture that defines only part1 gets translated
        /// text for the first half and neutral or empty text for this one.
        /// </summary>
        public static string CheckUpdate_ButtonClick_part2 {
            get {
                return ResourceManager.GetString("CheckUpdate_ButtonClick_part2", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Keys in this group carry a shared prefix, but each lookup is independent. Which of them
        /// a caller reads and in what order is up to the caller.
        /// </summary>
        public static string ZalleLiaExceptionParser_CreateKeyErr {
            get {
                return ResourceManager.GetString("ZalleLiaExceptionParser_CreateKeyErr", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ZalleLiaExceptionParser_CreateReqErr {
            get {
                return ResourceManager.GetString("ZalleLiaExceptionParser_CreateReqErr", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ZalleLiaExceptionParser_CreateSignErr {
            get {
                return ResourceManager.GetString("ZalleLiaExceptionParser_CreateSignErr", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The label text is returned alone. Any detail values placed after it are supplied by
        /// whoever builds the message, since the getter takes no input.
        /// </summary>
        public static string ZalleLiaExceptionParser_ErrDetails {
            get {
                return ResourceManager.GetString("ZalleLiaExceptionParser_ErrDetails", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ZalleLiaExceptionParser_ErrMsg {
            get {
                return ResourceManager.GetString("ZalleLiaExceptionParser_ErrMsg", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ZalleLiaExceptionParser_ErrorCode {
            get {
                return ResourceManager.GetString("ZalleLiaExceptionParser_ErrorCode", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Each system-error text in this group is a separate key. A missing one returns an empty
        /// string, which the caller would show as an empty message unless it checks for that.
        /// </summary>
        public static string ZalleLiaExceptionParser_SysErrAccessDenied {
            get {
                return ResourceManager.GetString("ZalleLiaExceptionParser_SysErrAccessDenied", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ZalleLiaExceptionParser_SysErrNotEnoughMemory {
            get {
                return ResourceManager.GetString("ZalleLiaExceptionParser_SysErrNotEnoughMemory", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// UsetCanncelled is spelled that way in both the property name and the key literal. A
        /// resource entry spelled differently would not be found.
        /// </summary>
        public static string ZalleLiaExceptionParser_SysErrUsetCanncelled {
            get {
                return ResourceManager.GetString("ZalleLiaExceptionParser_SysErrUsetCanncelled", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The key ends with SysteErrCpde as written, and lookup matches it exactly. Its spelling
        /// differs from the SysErr keys just above, so the two prefixes are unrelated to the
        /// lookup.
        /// </summary>
        public static string ZalleLiaExceptionParser_SysteErrCpde {
            get {
                return ResourceManager.GetString("ZalleLiaExceptionParser_SysteErrCpde", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// KEY_ENCIPHERMENT and Ku_KEY_ENCIPHERMENT_Tooltip are two separate entries, in the same
        /// way as the other capitalised key-usage names and their tooltips.
        /// </summary>
        public static string KEY_ENCIPHERMENT {
            get {
                return ResourceManager.GetString("KEY_ENCIPHERMENT", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The three combination-message parts appear in the file as Part2, Part3Card, Part1. File
        /// order does not matter, since each getter is independent.
        /// </summary>
        public static string KeyUsageValidator_ForbiddenCombinationPart2 {
            get {
                return ResourceManager.GetString("KeyUsageValidator_ForbiddenCombinationPart2", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string KeyUsageValidator_ForbiddenCombinationPart3Card {
            get {
                return ResourceManager.GetString("KeyUsageValidator_ForbiddenCombinationPart3Card", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// This key spells Forbiden with one d, unlike the Forbidden spelling in Part2 and
        /// Part3Card above. Each resource entry must keep the spelling of its own key.
        /// </summary>
        public static string KeyUsageValidator_ForbidenCombinationPart1 {
            get {
                return ResourceManager.GetString("KeyUsageValidator_ForbidenCombinationPart1", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string KeyUsageValidator_IsForbiddenByCertPolicies {
            get {
                return ResourceManager.GetString("KeyUsageValidator_IsForbiddenByCertPolicies", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// NoKusAvailable and NoKuSelected below differ only by a few letters. Case-sensitive exact
        /// matching keeps them apart.
        /// </summary>
        public static string KeyUsageValidator_NoKusAvailable {
            get {
                return ResourceManager.GetString("KeyUsageValidator_NoKusAvailable", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string KeyUsageValidator_NoKuSelected {
            get {
                return ResourceManager.GetString("KeyUsageValidator_NoKuSelected", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// KeyUsageValidator_Useof is a single key with a lowercase o; Useof and UseOf would be
        /// different entries.
        /// </summary>
        public static string KeyUsageValidator_Useof {
            get {
                return ResourceManager.GetString("KeyUsageValidator_Useof", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Ku_ tooltip keys repeat the capitalised key-usage names with a prefix and a suffix. Each
        /// is its own lookup, with no derivation from the unprefixed entries.
        /// </summary>
        public static string Ku_CRL_SIGN_Tooltip {
            get {
                return ResourceManager.GetString("Ku_CRL_SIGN_Tooltip", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string Ku_DATA_ENCIPHERMENT_Tooltip {
            get {
                return ResourceManager.GetString("Ku_DATA_ENCIPHERMENT_Tooltip", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string Ku_DECIPHER_ONLY_Tooltip {
            get {
                return ResourceManager.GetString("Ku_DECIPHER_ONLY_Tooltip", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string Ku_DIGITAL_SIGNATURE_Tooltip {
            get {
                return ResourceManager.GetString("Ku_DIGITAL_SIGNATURE_Tooltip", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string Ku_ENCIPHER_ONLY_Tooltip {
            get {
                return ResourceManager.GetString("Ku_ENCIPHER_ONLY_Tooltip", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string Ku_KEY_AGREEMENT_Tooltip {
            get {
                return ResourceManager.GetString("Ku_KEY_AGREEMENT_Tooltip", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string Ku_KEY_CERT_SIGN_Tooltip {
            get {
                return ResourceManager.GetString("Ku_KEY_CERT_SIGN_Tooltip", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string Ku_KEY_ENCIPHERMENT_Tooltip {
            get {
                return ResourceManager.GetString("Ku_KEY_ENCIPHERMENT_Tooltip", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string Ku_NON_REPUDIATION_Tooltip {
            get {
                return ResourceManager.GetString("Ku_NON_REPUDIATION_Tooltip", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Ku_UNDEF_Tooltip and UNDEF near the end of the class are independent keys. Giving UNDEF
        /// a value does not supply this tooltip.
        /// </summary>
        public static string Ku_UNDEF_Tooltip {
            get {
                return ResourceManager.GetString("Ku_UNDEF_Tooltip", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// This key begins MainVinView with a V, unlike the MainWinView keys that follow. The
        /// lookup uses the literal as written, so the resource entry must carry the same prefix.
        /// </summary>
        public static string MainVinView_Back {
            get {
                return ResourceManager.GetString("MainVinView_Back", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The label is all this property returns. Any version number displayed with it comes from
        /// elsewhere, since this class reads nothing but resource strings.
        /// </summary>
        public static string MainWinView_AppVersion {
            get {
                return ResourceManager.GetString("MainWinView_AppVersion", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string MainWinView_BtnMainMenu {
            get {
                return ResourceManager.GetString("MainWinView_BtnMainMenu", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string MainWinView_CaCerts {
            get {
                return ResourceManager.GetString("MainWinView_CaCerts", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string MainWinView_CertPolicies {
            get {
                return ResourceManager.GetString("MainWinView_CertPolicies", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string MainWinView_ContactHelpdesk {
            get {
                return ResourceManager.GetString("MainWinView_ContactHelpdesk", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string MainWinView_Contacts {
            get {
                return ResourceManager.GetString("MainWinView_Contacts", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// MainWinView_Cz, MainWinView_En and MainWinView_Sk are ordinary lookups in the current
        /// culture. Reading them does not switch Culture or change which language the other
        /// properties return.
        /// </summary>
        public static string MainWinView_Cz {
            get {
                return ResourceManager.GetString("MainWinView_Cz", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string MainWinView_Documents {
            get {
                return ResourceManager.GetString("MainWinView_Documents", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Each language-label key resolves under the active culture like any other key. Its text
        /// therefore changes when Culture changes, just as other labels do.
        /// </summary>
        public static string MainWinView_En {
            get {
                return ResourceManager.GetString("MainWinView_En", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string MainWinView_Help {
            get {
                return ResourceManager.GetString("MainWinView_Help", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string MainWinView_ElsaLix {
            get {
                return ResourceManager.GetString("MainWinView_ElsaLix", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string MainWinView_Links {
            get {
                return ResourceManager.GetString("MainWinView_Links", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The main-window labels here are read independently. A partially translated satellite can
        /// leave some of them in the neutral language while others are translated.
        /// </summary>
        public static string MainWinView_Lists {
            get {
                return ResourceManager.GetString("MainWinView_Lists", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string MainWinView_Other {
            get {
                return ResourceManager.GetString("MainWinView_Other", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string MainWinView_PublicCertificates {
            get {
                return ResourceManager.GetString("MainWinView_PublicCertificates", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string MainWinView_BradaTec {
            get {
                return ResourceManager.GetString("MainWinView_BradaTec", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// RevokedCerts and CaCerts above are separate keys with nothing tying their texts together
        /// in the lookup.
        /// </summary>
        public static string MainWinView_RevokedCerts {
            get {
                return ResourceManager.GetString("MainWinView_RevokedCerts", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string MainWinView_Sk {
            get {
                return ResourceManager.GetString("MainWinView_Sk", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// UpdateApp here, UpgradeTitle and UpgradeMsgYesNo_Part1 near the end, and the
        /// update-available parts below are all separate keys. No lookup falls from one of them to
        /// another.
        /// </summary>
        public static string MainWinView_UpdateApp {
            get {
                return ResourceManager.GetString("MainWinView_UpdateApp", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The error text is only returned here. This getter cannot itself fail because of a
        /// language change, except through the resource-loading exceptions that every property
        /// shares.
        /// </summary>
        public static string MainWinVM_ChangeLangErr {
            get {
                return ResourceManager.GetString("MainWinVM_ChangeLangErr", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The key spells FIlter with a capital I, while SaveRequestVM_ReqFileFilter further down
        /// uses Filter. Each must match its own resource entry exactly.
        /// </summary>
        public static string MainWinVM_ReqFileFIlter {
            get {
                return ResourceManager.GetString("MainWinVM_ReqFileFIlter", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// UpdateAvailablePart1 and Part2 are returned separately, and either may be empty on its
        /// own. Anything placed between them is up to the caller.
        /// </summary>
        public static string MainWinVMBase_UpdateAvailablePart1 {
            get {
                return ResourceManager.GetString("MainWinVMBase_UpdateAvailablePart1", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string MainWinVMBase_UpdateAvailablePart2 {
            get {
                return ResourceManager.GetString("MainWinVMBase_UpdateAvailablePart2", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// MsgDialogs_ keys and MsgDialogsService_ keys differ by prefix only. They are separate
        /// entries and can hold different texts for similar buttons.
        /// </summary>
        public static string MsgDialogs_Error {
            get {
                return ResourceManager.GetString("MsgDialogs_Error", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string MsgDialogs_Understood {
            get {
                return ResourceManager.GetString("MsgDialogs_Understood", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string MsgDialogsService_Info {
            get {
                return ResourceManager.GetString("MsgDialogsService_Info", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// MsgDialogsService_No, Btn_No and No further down are three distinct keys. A dialog
        /// reading one of them is unaffected by edits to the others.
        /// </summary>
        public static string MsgDialogsService_No {
            get {
                return ResourceManager.GetString("MsgDialogsService_No", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string MsgDialogsService_Question {
            get {
                return ResourceManager.GetString("MsgDialogsService_Question", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The wait text is read once per property access. Long-running operations that show it
        /// keep whatever language was active when it was read.
        /// </summary>
        public static string MsgDialogsService_WaitPlease {
            get {
                return ResourceManager.GetString("MsgDialogsService_WaitPlease", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string MsgDialogsService_Yes {
            get {
                return ResourceManager.GetString("MsgDialogsService_Yes", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The bare key No is as short as a key can usefully be, but it is still an exact,
        /// case-sensitive match; a resource entry named NO would not satisfy it.
        /// </summary>
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// NON_REPUDIATION and Ku_NON_REPUDIATION_Tooltip are separate lookups, so the label and
        /// its tooltip can fall back to different cultures.
        /// </summary>
        public static string NON_REPUDIATION {
            get {
                return ResourceManager.GetString("NON_REPUDIATION", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The OpenSslGeneralNameType_ keys use capitalised suffixes that must appear in the
        /// resource file with the same letters and case.
        /// </summary>
        public static string OpenSslGeneralNameType_DIRNAME {
            get {
                return ResourceManager.GetString("OpenSslGeneralNameType_DIRNAME", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string OpenSslGeneralNameType_DNS {
            get {
                return ResourceManager.GetString("OpenSslGeneralNameType_DNS", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string OpenSslGeneralNameType_EDIPARTY {
            get {
                return ResourceManager.GetString("OpenSslGeneralNameType_EDIPARTY", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string OpenSslGeneralNameType_EMAIL {
            get {
                return ResourceManager.GetString("OpenSslGeneralNameType_EMAIL", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Each of these name-type labels is a separate key. Nothing here maps between the labels
        /// and any other value; the getters only return text.
        /// </summary>
        public static string OpenSslGeneralNameType_IPADD {
            get {
                return ResourceManager.GetString("OpenSslGeneralNameType_IPADD", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string OpenSslGeneralNameType_OTHERNAME {
            get {
                return ResourceManager.GetString("OpenSslGeneralNameType_OTHERNAME", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string OpenSslGeneralNameType_RID {
            get {
                return ResourceManager.GetString("OpenSslGeneralNameType_RID", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string OpenSslGeneralNameType_URI {
            get {
                return ResourceManager.GetString("OpenSslGeneralNameType_URI", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// This is the last getter in its group. Adding another name type requires a new key and a
        /// new property, since nothing lists these labels programmatically.
        /// </summary>
        public static string OpenSslGeneralNameType_X400 {
            get {
                return ResourceManager.GetString("OpenSslGeneralNameType_X400", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// OrganizationInfo_Country_ keys are separate from the ApplicantInfo_Country_ keys above
        /// even where the displayed texts may match.
        /// </summary>
        public static string OrganizationInfo_Country_Header {
            get {
                return ResourceManager.GetString("OrganizationInfo_Country_Header", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string OrganizationInfo_Country_Placeholder {
            get {
                return ResourceManager.GetString("OrganizationInfo_Country_Placeholder", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// This header has no matching placeholder key in the class, unlike most fields in this
        /// group. A placeholder for it would need a new entry and a new getter.
        /// </summary>
        public static string OrganizationInfo_MandateType_Header {
            get {
                return ResourceManager.GetString("OrganizationInfo_MandateType_Header", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string OrganizationInfo_OrgIdType_Header {
            get {
                return ResourceManager.GetString("OrganizationInfo_OrgIdType_Header", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string OrganizationInfo_OrgIdType_Placeholder {
            get {
                return ResourceManager.GetString("OrganizationInfo_OrgIdType_Placeholder", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string OrganizationInfo_OrgIdValue_Header {
            get {
                return ResourceManager.GetString("OrganizationInfo_OrgIdValue_Header", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The name describes a rule, but nothing here checks any input against it; the property
        /// only returns the message text stored under this key.
        /// </summary>
        public static string OrganizationInfo_OrgIdValue_OnlyNumber8Letters {
            get {
                return ResourceManager.GetString("OrganizationInfo_OrgIdValue_OnlyNumber8Letters", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string OrganizationInfo_OrgIdValue_Placeholder {
            get {
                return ResourceManager.GetString("OrganizationInfo_OrgIdValue_Placeholder", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string OrganizationInfo_OrgName_Header {
            get {
                return ResourceManager.GetString("OrganizationInfo_OrgName_Header", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string OrganizationInfo_OrgName_Placeholder {
            get {
                return ResourceManager.GetString("OrganizationInfo_OrgName_Placeholder", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// OrgUnit header and placeholder are separate entries, and each returns an empty string on
        /// its own if its key is missing.
        /// </summary>
        public static string OrganizationInfo_OrgUnit_Header {
            get {
                return ResourceManager.GetString("OrganizationInfo_OrgUnit_Header", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string OrganizationInfo_OrgUnit_Placeholder {
            get {
                return ResourceManager.GetString("OrganizationInfo_OrgUnit_Placeholder", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string OrganizationInfo_Title {
            get {
                return ResourceManager.GetString("OrganizationInfo_Title", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// WorkTitle keys here and ProfileVal_JobTitleLength further down are unrelated in lookup.
        /// Updating one text leaves the other as it was.
        /// </summary>
        public static string OrganizationInfo_WorkTitle_Header {
            get {
                return ResourceManager.GetString("OrganizationInfo_WorkTitle_Header", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string OrganizationInfo_WorkTitle_Placeholder {
            get {
                return ResourceManager.GetString("OrganizationInfo_WorkTitle_Placeholder", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// PasswordPlaceholder has no view prefix, unlike most keys. It is still looked up the same
        /// way with the same culture.
        /// </summary>
        public static string PasswordPlaceholder {
            get {
                return ResourceManager.GetString("PasswordPlaceholder", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string PersonalCertSetInfoView_CertPolicy {
            get {
                return ResourceManager.GetString("PersonalCertSetInfoView_CertPolicy", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string PersonalCertSetInfoView_Description {
            get {
                return ResourceManager.GetString("PersonalCertSetInfoView_Description", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The key ends in ToolTIp with a capital I, while IsSkIkmpsv_Tooltip below ends in
        /// Tooltip. Each resource entry must copy its own spelling.
        /// </summary>
        public static string PersonalCertSetInfoView_IkMpsvToolTIp {
            get {
                return ResourceManager.GetString("PersonalCertSetInfoView_IkMpsvToolTIp", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string PersonalCertSetInfoView_IsSkIkmpsv_Tooltip {
            get {
                return ResourceManager.GetString("PersonalCertSetInfoView_IsSkIkmpsv_Tooltip", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string PersonalCertSetInfoView_ReqItemsInfo {
            get {
                return ResourceManager.GetString("PersonalCertSetInfoView_ReqItemsInfo", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string PersonalCertSetInfoView_Title {
            get {
                return ResourceManager.GetString("PersonalCertSetInfoView_Title", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The message text is only returned here. No birth-number check happens in this class,
        /// which holds nothing but looked-up strings.
        /// </summary>
        public static string PersonalCertSetInfoVMBase_BirthNumberErr {
            get {
                return ResourceManager.GetString("PersonalCertSetInfoVMBase_BirthNumberErr", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string PersonalCertSetInfoVMBase_GoNextFailed {
            get {
                return ResourceManager.GetString("PersonalCertSetInfoVMBase_GoNextFailed", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// OrgIdNotFilledWholePart1 and Part2 resolve independently. A translation that lacks Part2
        /// gives translated text followed by neutral or empty text wherever a caller joins them.
        /// </summary>
        public static string PersonalCertSetInfoVMBase_OrgIdNotFilledWholePart1 {
            get {
                return ResourceManager.GetString("PersonalCertSetInfoVMBase_OrgIdNotFilledWholePart1", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string PersonalCertSetInfoVMBase_OrgIdNotFilledWholePart2 {
            get {
                return ResourceManager.GetString("PersonalCertSetInfoVMBase_OrgIdNotFilledWholePart2", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// ProfileValidationFailedPart1 and Part2 form another independent pair. The getter for one
        /// part never reads the other.
        /// </summary>
        public static string PersonalCertSetInfoVMBase_ProfileValidationFailedPart1 {
            get {
                return ResourceManager.GetString("PersonalCertSetInfoVMBase_ProfileValidationFailedPart1", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string PersonalCertSetInfoVMBase_ProfileValidationFailedPart2 {
            get {
                return ResourceManager.GetString("PersonalCertSetInfoVMBase_ProfileValidationFailedPart2", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string PersonalCertSetInfoVMBase_RequiredFieldsNotFilled {
            get {
                return ResourceManager.GetString("PersonalCertSetInfoVMBase_RequiredFieldsNotFilled", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string PersonalCertSetInfoVMBase_TitleAfterNotRecognized {
            get {
                return ResourceManager.GetString("PersonalCertSetInfoVMBase_TitleAfterNotRecognized", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// TitleBefore and TitleAfter not-recognized keys mirror each other by name only. Each must
        /// exist in the resources on its own.
        /// </summary>
        public static string PersonalCertSetInfoVMBase_TitleBeforeNotRecognized {
            get {
                return ResourceManager.GetString("PersonalCertSetInfoVMBase_TitleBeforeNotRecognized", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string PersonalCertSetInfoVMBase_WantToContinue {
            get {
                return ResourceManager.GetString("PersonalCertSetInfoVMBase_WantToContinue", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Prod is a plain lookup like Dev and Test. The property returns text and has no effect on
        /// any configuration.
        /// </summary>
        public static string Prod {
            get {
                return ResourceManager.GetString("Prod", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The lowercase start of the suffix is part of the key, and a resource entry with a
        /// capitalised first letter would not match.
        /// </summary>
        public static string ProfileTypes_dalnevioElb {
            get {
                return ResourceManager.GetString("ProfileTypes_dalnevioElb", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ProfileTypes_dalnevioFlexims {
            get {
                return ResourceManager.GetString("ProfileTypes_dalnevioFlexims", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ProfileTypes_Employee {
            get {
                return ResourceManager.GetString("ProfileTypes_Employee", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ProfileTypes_LegalEntity {
            get {
                return ResourceManager.GetString("ProfileTypes_LegalEntity", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// ProfileTypes_None and StorageTypes_None further down are separate keys that share only
        /// their suffix.
        /// </summary>
        public static string ProfileTypes_None {
            get {
                return ResourceManager.GetString("ProfileTypes_None", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The capitalised suffix OPERATOR must appear in the same case in the resources; an entry
        /// named Operator would be a different key.
        /// </summary>
        public static string ProfileTypes_OPERATOR {
            get {
                return ResourceManager.GetString("ProfileTypes_OPERATOR", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ProfileTypes_Physical {
            get {
                return ResourceManager.GetString("ProfileTypes_Physical", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ProfileTypes_Pseudonym {
            get {
                return ResourceManager.GetString("ProfileTypes_Pseudonym", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ProfileTypes_QWAC {
            get {
                return ResourceManager.GetString("ProfileTypes_QWAC", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ProfileTypes_SelfEmployed {
            get {
                return ResourceManager.GetString("ProfileTypes_SelfEmployed", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ProfileTypes_Server {
            get {
                return ResourceManager.GetString("ProfileTypes_Server", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// SSL_DV and SSL_OV differ by one letter. Exact matching returns only the text stored
        /// under the precise key asked for.
        /// </summary>
        public static string ProfileTypes_SSL_DV {
            get {
                return ResourceManager.GetString("ProfileTypes_SSL_DV", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ProfileTypes_SSL_OV {
            get {
                return ResourceManager.GetString("ProfileTypes_SSL_OV", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Busingess is spelled that way in both ProfileVal_ business-category keys. The resource
        /// entries must repeat that spelling for either lookup to succeed.
        /// </summary>
        public static string ProfileVal_BusingessCategoryBadData {
            get {
                return ResourceManager.GetString("ProfileVal_BusingessCategoryBadData", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ProfileVal_BusingessCategoryIsEmpty {
            get {
                return ResourceManager.GetString("ProfileVal_BusingessCategoryIsEmpty", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ProfileVal_CommonNameGeneralEmpty {
            get {
                return ResourceManager.GetString("ProfileVal_CommonNameGeneralEmpty", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// BadFormat and Empty variants for the pseudonym common name are distinct keys. Providing
        /// one in a satellite does not supply the other.
        /// </summary>
        public static string ProfileVal_CommonNamePseudonymBadFormat {
            get {
                return ResourceManager.GetString("ProfileVal_CommonNamePseudonymBadFormat", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ProfileVal_CommonNamePseudonymEmpty {
            get {
                return ResourceManager.GetString("ProfileVal_CommonNamePseudonymEmpty", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ProfileVal_CountryInvalidLength {
            get {
                return ResourceManager.GetString("ProfileVal_CountryInvalidLength", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ProfileVal_CountryNameEmpty {
            get {
                return ResourceManager.GetString("ProfileVal_CountryNameEmpty", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// ProfileVal_GenericErr is an ordinary key like the specific ones around it. Nothing here
        /// picks it automatically when a more specific message is missing; a missing key gives an
        /// empty string.
        /// </summary>
        public static string ProfileVal_GenericErr {
            get {
                return ResourceManager.GetString("ProfileVal_GenericErr", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ProfileVal_JobTitleLength {
            get {
                return ResourceManager.GetString("ProfileVal_JobTitleLength", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ProfileVal_JurisdictionCountryNameIsEmpty {
            get {
                return ResourceManager.GetString("ProfileVal_JurisdictionCountryNameIsEmpty", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ProfileVal_LocalityNameIsEmpty {
            get {
                return ResourceManager.GetString("ProfileVal_LocalityNameIsEmpty", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Mandant and Mandatar keys differ by a few letters and are separate entries. Exact,
        /// case-sensitive matching keeps each pair apart.
        /// </summary>
        public static string ProfileVal_MandantOrgIdEmpty {
            get {
                return ResourceManager.GetString("ProfileVal_MandantOrgIdEmpty", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ProfileVal_MandantOrgNameEmpty {
            get {
                return ResourceManager.GetString("ProfileVal_MandantOrgNameEmpty", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ProfileVal_MandatarIdCardBadType {
            get {
                return ResourceManager.GetString("ProfileVal_MandatarIdCardBadType", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ProfileVal_MandatarOrgIdEmpty {
            get {
                return ResourceManager.GetString("ProfileVal_MandatarOrgIdEmpty", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ProfileVal_MandatarOrgNameEmpty {
            get {
                return ResourceManager.GetString("ProfileVal_MandatarOrgNameEmpty", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ProfileVal_MandatarSecondIdEmpty {
            get {
                return ResourceManager.GetString("ProfileVal_MandatarSecondIdEmpty", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// SecondIdEmpty and SecondIdLength above and here are separate messages. Each getter
        /// returns its own text without reference to the other.
        /// </summary>
        public static string ProfileVal_MandatarSecondIdLength {
            get {
                return ResourceManager.GetString("ProfileVal_MandatarSecondIdLength", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ProfileVal_OrgCountryIsEmpty {
            get {
                return ResourceManager.GetString("ProfileVal_OrgCountryIsEmpty", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ProfileVal_OrgIdentifierBadFormat {
            get {
                return ResourceManager.GetString("ProfileVal_OrgIdentifierBadFormat", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// OrgIdentifierIsEmpty and OrgIdentifierBadFormat above are two separate entries; a
        /// resource set may contain one and not the other.
        /// </summary>
        public static string ProfileVal_OrgIdentifierIsEmpty {
            get {
                return ResourceManager.GetString("ProfileVal_OrgIdentifierIsEmpty", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ProfileVal_OrgNameIsEmpty {
            get {
                return ResourceManager.GetString("ProfileVal_OrgNameIsEmpty", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ProfileVal_OrgUnitNameLength {
            get {
                return ResourceManager.GetString("ProfileVal_OrgUnitNameLength", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ProfileVal_PersonCommonNameLength {
            get {
                return ResourceManager.GetString("ProfileVal_PersonCommonNameLength", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ProfileVal_PersonLastNameEmpty {
            get {
                return ResourceManager.GetString("ProfileVal_PersonLastNameEmpty", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ProfileVal_PersonNameEmpty {
            get {
                return ResourceManager.GetString("ProfileVal_PersonNameEmpty", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ProfileVal_PostalCodeIsEmpty {
            get {
                return ResourceManager.GetString("ProfileVal_PostalCodeIsEmpty", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The key reads PrimaryIdaCard with an extra a, while the two keys below use
        /// PrimaryIdCard. Each literal must match its resource entry exactly.
        /// </summary>
        public static string ProfileVal_PrimaryIdaCardBadPrefixSk {
            get {
                return ResourceManager.GetString("ProfileVal_PrimaryIdaCardBadPrefixSk", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ProfileVal_PrimaryIdCardBadPrefix {
            get {
                return ResourceManager.GetString("ProfileVal_PrimaryIdCardBadPrefix", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ProfileVal_PrimaryIdCardIsEmpty {
            get {
                return ResourceManager.GetString("ProfileVal_PrimaryIdCardIsEmpty", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ProfileVal_ProvinceIsEmpty {
            get {
                return ResourceManager.GetString("ProfileVal_ProvinceIsEmpty", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Psd2 keys in this group are normal lookups. The digit in the prefix is just another
        /// character of the key string.
        /// </summary>
        public static string ProfileVal_Psd2OrganizationIdentifierBadFormat {
            get {
                return ResourceManager.GetString("ProfileVal_Psd2OrganizationIdentifierBadFormat", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ProfileVal_Psd2OrganizationJobTitlesNotNull {
            get {
                return ResourceManager.GetString("ProfileVal_Psd2OrganizationJobTitlesNotNull", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ProfileVal_SslBadProfile {
            get {
                return ResourceManager.GetString("ProfileVal_SslBadProfile", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// SslCommonNameBadLength and SslCommonNameWildcard below are separate messages. Any length
        /// rule they describe is enforced elsewhere, if at all, and not in this class.
        /// </summary>
        public static string ProfileVal_SslCommonNameBadLength {
            get {
                return ResourceManager.GetString("ProfileVal_SslCommonNameBadLength", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ProfileVal_SslCommonNameWildcard {
            get {
                return ResourceManager.GetString("ProfileVal_SslCommonNameWildcard", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// StreetAddresIsEmpty has a single s in Addres, and the lookup expects exactly that
        /// spelling in the resources.
        /// </summary>
        public static string ProfileVal_StreetAddresIsEmpty {
            get {
                return ResourceManager.GetString("ProfileVal_StreetAddresIsEmpty", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string Renewal_SelectCertificateView_PageTitle {
            get {
                return ResourceManager.GetString("Renewal_SelectCertificateView_PageTitle", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// RenewSendedView_ keys share a prefix only. Copying a number to the clipboard and similar
        /// actions happen elsewhere; these getters return labels.
        /// </summary>
        public static string RenewSendedView_Copied {
            get {
                return ResourceManager.GetString("RenewSendedView_Copied", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string RenewSendedView_CopyRenewNumber {
            get {
                return ResourceManager.GetString("RenewSendedView_CopyRenewNumber", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string RenewSendedView_RenewReqNumber {
            get {
                return ResourceManager.GetString("RenewSendedView_RenewReqNumber", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string RenewSendedView_RenewSended {
            get {
                return ResourceManager.GetString("RenewSendedView_RenewSended", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// RequestFile and SelectReqTypeVM_ReqFile further down are different keys, even though
        /// their names are close.
        /// </summary>
        public static string RequestFile {
            get {
                return ResourceManager.GetString("RequestFile", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The message is returned as stored. Any algorithm name the caller shows with it is added
        /// outside this getter.
        /// </summary>
        public static string RequestManager_UnsupportedKeyAlg {
            get {
                return ResourceManager.GetString("RequestManager_UnsupportedKeyAlg", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The three SaveLogToFileAsync_ keys are read independently. A caller that shows the
        /// saved-to text must add the path itself, since no arguments reach the lookup.
        /// </summary>
        public static string SaveLogToFileAsync_CreatingDiagnosticFile {
            get {
                return ResourceManager.GetString("SaveLogToFileAsync_CreatingDiagnosticFile", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SaveLogToFileAsync_ErrorWhileSavingFile {
            get {
                return ResourceManager.GetString("SaveLogToFileAsync_ErrorWhileSavingFile", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SaveLogToFileAsync_FileSavedTo {
            get {
                return ResourceManager.GetString("SaveLogToFileAsync_FileSavedTo", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// SaveRequestView_ buttons and texts each need their own key. A button label that resolves
        /// to empty leaves the button without text rather than falling back to another key.
        /// </summary>
        public static string SaveRequestView_BtnCreateNextRequest {
            get {
                return ResourceManager.GetString("SaveRequestView_BtnCreateNextRequest", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SaveRequestView_BtnExitApp {
            get {
                return ResourceManager.GetString("SaveRequestView_BtnExitApp", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SaveRequestView_BtnSaveRequest {
            get {
                return ResourceManager.GetString("SaveRequestView_BtnSaveRequest", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SaveRequestView_Here {
            get {
                return ResourceManager.GetString("SaveRequestView_Here", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SaveRequestView_ReqCreated {
            get {
                return ResourceManager.GetString("SaveRequestView_ReqCreated", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SaveRequestView_ReqGeneratedInfo {
            get {
                return ResourceManager.GetString("SaveRequestView_ReqGeneratedInfo", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SaveRequestView_SaveReqTitle {
            get {
                return ResourceManager.GetString("SaveRequestView_SaveReqTitle", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// SSLQwacInfoPart1 and SslQwacInfoPart2 differ in the case of Ssl as well as in the part
        /// number. Each resource entry must use the casing of its own key.
        /// </summary>
        public static string SaveRequestView_SSLQwacInfoPart1 {
            get {
                return ResourceManager.GetString("SaveRequestView_SSLQwacInfoPart1", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SaveRequestView_SslQwacInfoPart2 {
            get {
                return ResourceManager.GetString("SaveRequestView_SslQwacInfoPart2", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SaveRequestVM_ExitAppFailed {
            get {
                return ResourceManager.GetString("SaveRequestVM_ExitAppFailed", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SaveRequestVM_ChooseReqSaveLocation {
            get {
                return ResourceManager.GetString("SaveRequestVM_ChooseReqSaveLocation", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// ReqAlreadySavedPart1 and Part2 are read as two separate strings; the getter for one part
        /// never consults the other.
        /// </summary>
        public static string SaveRequestVM_ReqAlreadySavedPart1 {
            get {
                return ResourceManager.GetString("SaveRequestVM_ReqAlreadySavedPart1", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SaveRequestVM_ReqAlreadySavedPart2 {
            get {
                return ResourceManager.GetString("SaveRequestVM_ReqAlreadySavedPart2", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// SaveRequestVM_ReqFileFilter uses Filter with a lowercase i, unlike
        /// MainWinVM_ReqFileFIlter above. The two are separate entries.
        /// </summary>
        public static string SaveRequestVM_ReqFileFilter {
            get {
                return ResourceManager.GetString("SaveRequestVM_ReqFileFilter", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SaveRequestVM_ReqSaved {
            get {
                return ResourceManager.GetString("SaveRequestVM_ReqSaved", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SaveRequestVM_ReqSaveFailed {
            get {
                return ResourceManager.GetString("SaveRequestVM_ReqSaveFailed", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Question texts are returned as plain strings. Presenting them with Yes and No choices is
        /// done by whatever reads them.
        /// </summary>
        public static string SaveRequestVMBase_CreateAnotherReqQuestion {
            get {
                return ResourceManager.GetString("SaveRequestVMBase_CreateAnotherReqQuestion", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SaveRequestVMBase_CreateNextRequestFailed {
            get {
                return ResourceManager.GetString("SaveRequestVMBase_CreateNextRequestFailed", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SaveRequestVMBase_ExitAppQuestion {
            get {
                return ResourceManager.GetString("SaveRequestVMBase_ExitAppQuestion", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SaveRequestVMBase_OpenSslQwacLinkAsyncFailed {
            get {
                return ResourceManager.GetString("SaveRequestVMBase_OpenSslQwacLinkAsyncFailed", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SaveRequestVMBase_ReqNotSaved {
            get {
                return ResourceManager.GetString("SaveRequestVMBase_ReqNotSaved", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// SELECT and SEND further down are capitalised keys like CANCEL. Their case must match in
        /// the resources.
        /// </summary>
        public static string SELECT {
            get {
                return ResourceManager.GetString("SELECT", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SelectCardDialog_CardName {
            get {
                return ResourceManager.GetString("SelectCardDialog_CardName", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SelectCardDialog_CardNumber {
            get {
                return ResourceManager.GetString("SelectCardDialog_CardNumber", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SelectCardDialog_ReaderName {
            get {
                return ResourceManager.GetString("SelectCardDialog_ReaderName", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// SelectCardDialog_SelectSmartCard and SelectCardDialogSelectSmartCard2 below differ by an
        /// underscore as well as the trailing 2, so they are distinct keys that must both exist.
        /// </summary>
        public static string SelectCardDialog_SelectSmartCard {
            get {
                return ResourceManager.GetString("SelectCardDialog_SelectSmartCard", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// This key has no underscore between Dialog and Select. A resource entry written with one
        /// would not be found.
        /// </summary>
        public static string SelectCardDialogSelectSmartCard2 {
            get {
                return ResourceManager.GetString("SelectCardDialogSelectSmartCard2", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// SelectCertificateV_ is a shorter prefix than the SelectCertificateView_ keys below. Both
        /// prefixes are taken literally, so each entry keeps its own form.
        /// </summary>
        public static string SelectCertificateV_CertTypeTabItem_Public {
            get {
                return ResourceManager.GetString("SelectCertificateV_CertTypeTabItem_Public", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SelectCertificateV_CertTypeTabItem_Qualified {
            get {
                return ResourceManager.GetString("SelectCertificateV_CertTypeTabItem_Qualified", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SelectCertificateView_All {
            get {
                return ResourceManager.GetString("SelectCertificateView_All", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SelectCertificateView_Filter {
            get {
                return ResourceManager.GetString("SelectCertificateView_Filter", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// OnSmartCard and OnWinstore are separate filter labels, each resolved on its own under
        /// the active culture.
        /// </summary>
        public static string SelectCertificateView_OnSmartCard {
            get {
                return ResourceManager.GetString("SelectCertificateView_OnSmartCard", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SelectCertificateView_OnWinstore {
            get {
                return ResourceManager.GetString("SelectCertificateView_OnWinstore", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SelectCertificateView_PageSubTitleText {
            get {
                return ResourceManager.GetString("SelectCertificateView_PageSubTitleText", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SelectCertificateView_Refresh {
            get {
                return ResourceManager.GetString("SelectCertificateView_Refresh", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SelectCertificateView_Renew {
            get {
                return ResourceManager.GetString("SelectCertificateView_Renew", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SelectCertificateView_Show {
            get {
                return ResourceManager.GetString("SelectCertificateView_Show", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SelectCertificateView_ShownCertificates {
            get {
                return ResourceManager.GetString("SelectCertificateView_ShownCertificates", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Error texts for the certificate-selection step are separate keys, and none of them falls
        /// back to SelectCertificateVMBase_LoadCertificatesAsync_Error if missing.
        /// </summary>
        public static string SelectCertificateVMBase_GoNextAsync_ErrorCardNotFound {
            get {
                return ResourceManager.GetString("SelectCertificateVMBase_GoNextAsync_ErrorCardNotFound", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SelectCertificateVMBase_GoNextAsync_ErrorCertInterconPairCertNotFound {
            get {
                return ResourceManager.GetString("SelectCertificateVMBase_GoNextAsync_ErrorCertInterconPairCertNotFound", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SelectCertificateVMBase_LoadCertificatesAsync_Error {
            get {
                return ResourceManager.GetString("SelectCertificateVMBase_LoadCertificatesAsync_Error", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SelectCertificateVMBase_LoadCertificatesAsync_LoadingCertificates {
            get {
                return ResourceManager.GetString("SelectCertificateVMBase_LoadCertificatesAsync_LoadingCertificates", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// NoCertForRenewFound resolves like every other key. An empty result means a missing
        /// entry, not an empty certificate list.
        /// </summary>
        public static string SelectCertificateVMBase_NoCertForRenewFound {
            get {
                return ResourceManager.GetString("SelectCertificateVMBase_NoCertForRenewFound", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SelectProfileView_Title {
            get {
                return ResourceManager.GetString("SelectProfileView_Title", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SelectProfileVMBase_GoNextFailed {
            get {
                return ResourceManager.GetString("SelectProfileVMBase_GoNextFailed", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// SelectProfileVMBase_NoProfileSelected and SelectProfileVMBase_GoNextFailed above are
        /// distinct messages with separate keys.
        /// </summary>
        public static string SelectProfileVMBase_NoProfileSelected {
            get {
                return ResourceManager.GetString("SelectProfileVMBase_NoProfileSelected", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SelectReqTypeView_AnyQuestions {
            get {
                return ResourceManager.GetString("SelectReqTypeView_AnyQuestions", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SelectReqTypeView_BtnRenewalCert {
            get {
                return ResourceManager.GetString("SelectReqTypeView_BtnRenewalCert", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SelectReqTypeView_BtnSendExistingReq {
            get {
                return ResourceManager.GetString("SelectReqTypeView_BtnSendExistingReq", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SelectReqTypeView_ContactUs {
            get {
                return ResourceManager.GetString("SelectReqTypeView_ContactUs", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Long informational texts are stored and returned whole. Any line breaks in the resource
        /// value pass through unchanged.
        /// </summary>
        public static string SelectReqTypeView_ScreenInfo {
            get {
                return ResourceManager.GetString("SelectReqTypeView_ScreenInfo", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SelectReqTypeView_Title {
            get {
                return ResourceManager.GetString("SelectReqTypeView_Title", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SelectReqTypeVM_LoadExistingReqErr {
            get {
                return ResourceManager.GetString("SelectReqTypeVM_LoadExistingReqErr", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SelectReqTypeVM_ReqFile {
            get {
                return ResourceManager.GetString("SelectReqTypeVM_ReqFile", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The message is only returned here; the check for a bad combination of request type and
        /// profile, if any, is not in this class.
        /// </summary>
        public static string SelectReqTypeVMBase_BadCombinationOfReqTypeAndProfile {
            get {
                return ResourceManager.GetString("SelectReqTypeVMBase_BadCombinationOfReqTypeAndProfile", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SelectReqTypeVMBase_GoNextFailed {
            get {
                return ResourceManager.GetString("SelectReqTypeVMBase_GoNextFailed", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SelectReqTypeVMBase_UnsupportedReqType {
            get {
                return ResourceManager.GetString("SelectReqTypeVMBase_UnsupportedReqType", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// SelectRetTypeView_Title has Ret where SelectReqTypeView_Title above has Req. Both keys
        /// exist separately, and each needs its own resource entry.
        /// </summary>
        public static string SelectRetTypeView_Title {
            get {
                return ResourceManager.GetString("SelectRetTypeView_Title", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// SEND resolves like SELECT and CANCEL: exact, case-sensitive, and empty when the key is
        /// missing.
        /// </summary>
        public static string SEND {
            get {
                return ResourceManager.GetString("SEND", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SendExistingRequestView_LoadedRequest {
            get {
                return ResourceManager.GetString("SendExistingRequestView_LoadedRequest", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SendExistingRequestView_PageTitle {
            get {
                return ResourceManager.GetString("SendExistingRequestView_PageTitle", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SendExistingRequestView_SubTitleText {
            get {
                return ResourceManager.GetString("SendExistingRequestView_SubTitleText", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Body, subject and error texts for sending a log by mail are separate keys. Building the
        /// actual message, including any attachment, happens outside this class.
        /// </summary>
        public static string SendLogToEmailAsync_EmailBody {
            get {
                return ResourceManager.GetString("SendLogToEmailAsync_EmailBody", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SendLogToEmailAsync_EmailSubject {
            get {
                return ResourceManager.GetString("SendLogToEmailAsync_EmailSubject", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SendLogToEmailAsync_ErrorSendMail {
            get {
                return ResourceManager.GetString("SendLogToEmailAsync_ErrorSendMail", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ServerCertSetInfoView_RegisterCountryTooltip {
            get {
                return ResourceManager.GetString("ServerCertSetInfoView_RegisterCountryTooltip", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ServerCertSetInfoView_RegistrarNameTooltip {
            get {
                return ResourceManager.GetString("ServerCertSetInfoView_RegistrarNameTooltip", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// ServerCertSetInfoVMBase_ keys are separate from the PersonalCertSetInfoVMBase_ keys
        /// above even where their purposes sound similar.
        /// </summary>
        public static string ServerCertSetInfoVMBase_DnsNameNotEqualToFirst {
            get {
                return ResourceManager.GetString("ServerCertSetInfoVMBase_DnsNameNotEqualToFirst", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ServerCertSetInfoVMBase_DnsValidationFailedPart1 {
            get {
                return ResourceManager.GetString("ServerCertSetInfoVMBase_DnsValidationFailedPart1", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// DnsValidationFailedPart1 and Part2 are independent lookups, so a caller joining them may
        /// get mixed languages if only one part is translated.
        /// </summary>
        public static string ServerCertSetInfoVMBase_DnsValidationFailedPart2 {
            get {
                return ResourceManager.GetString("ServerCertSetInfoVMBase_DnsValidationFailedPart2", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// SetKeyInfoModes_Classic and SetKeyInfoModes_Expert are two labels. Which mode is active
        /// is not stored here.
        /// </summary>
        public static string SetKeyInfoModes_Classic {
            get {
                return ResourceManager.GetString("SetKeyInfoModes_Classic", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SetKeyInfoModes_Expert {
            get {
                return ResourceManager.GetString("SetKeyInfoModes_Expert", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// AllowKeyStrongProt and AllowKeyStrongProtection below are two separate keys. The shorter
        /// name is not a prefix match for the longer one.
        /// </summary>
        public static string SetKeyInfoView_AllowKeyStrongProt {
            get {
                return ResourceManager.GetString("SetKeyInfoView_AllowKeyStrongProt", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SetKeyInfoView_AllowKeyStrongProtection {
            get {
                return ResourceManager.GetString("SetKeyInfoView_AllowKeyStrongProtection", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The key is spelled AllowPkEcport, and the resource entry must carry that exact spelling.
        /// </summary>
        public static string SetKeyInfoView_AllowPkEcport {
            get {
                return ResourceManager.GetString("SetKeyInfoView_AllowPkEcport", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SetKeyInfoView_CommercialKuEkuSettings {
            get {
                return ResourceManager.GetString("SetKeyInfoView_CommercialKuEkuSettings", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SetKeyInfoView_EccCurveType {
            get {
                return ResourceManager.GetString("SetKeyInfoView_EccCurveType", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// ChallengePwdHelp and ChallengePwdHelpPart1 are distinct keys. The shorter one is not a
        /// fallback for the longer one or the other way round.
        /// </summary>
        public static string SetKeyInfoView_ChallengePwdHelp {
            get {
                return ResourceManager.GetString("SetKeyInfoView_ChallengePwdHelp", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SetKeyInfoView_ChallengePwdHelpPart1 {
            get {
                return ResourceManager.GetString("SetKeyInfoView_ChallengePwdHelpPart1", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SetKeyInfoView_KeyType {
            get {
                return ResourceManager.GetString("SetKeyInfoView_KeyType", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SetKeyInfoView_OtherInfo {
            get {
                return ResourceManager.GetString("SetKeyInfoView_OtherInfo", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// SetKeyInfoView_PssAlg and SetKeyInfoView_PssTooltip are a label and tooltip pair that
        /// resolve independently under the same culture.
        /// </summary>
        public static string SetKeyInfoView_PssAlg {
            get {
                return ResourceManager.GetString("SetKeyInfoView_PssAlg", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SetKeyInfoView_PssTooltip {
            get {
                return ResourceManager.GetString("SetKeyInfoView_PssTooltip", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SetKeyInfoView_QualifiedKuEkuTitle {
            get {
                return ResourceManager.GetString("SetKeyInfoView_QualifiedKuEkuTitle", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SetKeyInfoView_SendCertInZip {
            get {
                return ResourceManager.GetString("SetKeyInfoView_SendCertInZip", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SetKeyInfoView_TitleDescription {
            get {
                return ResourceManager.GetString("SetKeyInfoView_TitleDescription", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SetKeyInfoView_UniversalPrincipalName {
            get {
                return ResourceManager.GetString("SetKeyInfoView_UniversalPrincipalName", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// BadKUSettings here and KcBadKUSettings below are separate messages with separate
        /// entries.
        /// </summary>
        public static string SetKeyInfoVMBase_BadKUSettings {
            get {
                return ResourceManager.GetString("SetKeyInfoVMBase_BadKUSettings", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SetKeyInfoVMBase_CertPwdAllowedCharsErr {
            get {
                return ResourceManager.GetString("SetKeyInfoVMBase_CertPwdAllowedCharsErr", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SetKeyInfoVMBase_FormIsNotValid {
            get {
                return ResourceManager.GetString("SetKeyInfoVMBase_FormIsNotValid", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SetKeyInfoVMBase_GoNextFailed {
            get {
                return ResourceManager.GetString("SetKeyInfoVMBase_GoNextFailed", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SetKeyInfoVMBase_HideExpertItems {
            get {
                return ResourceManager.GetString("SetKeyInfoVMBase_HideExpertItems", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SetKeyInfoVMBase_HideExpertItemsFailed {
            get {
                return ResourceManager.GetString("SetKeyInfoVMBase_HideExpertItemsFailed", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// ChallegePwdIsRequired is missing an n compared with the ChallengePwd keys after it. The
        /// resource entry must follow this spelling for the lookup to succeed.
        /// </summary>
        public static string SetKeyInfoVMBase_ChallegePwdIsRequired {
            get {
                return ResourceManager.GetString("SetKeyInfoVMBase_ChallegePwdIsRequired", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SetKeyInfoVMBase_ChallengePwdIsShort {
            get {
                return ResourceManager.GetString("SetKeyInfoVMBase_ChallengePwdIsShort", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The short and too-long password messages are separate keys. Length limits themselves are
        /// not held in this class.
        /// </summary>
        public static string SetKeyInfoVMBase_ChallengePwdTooLong {
            get {
                return ResourceManager.GetString("SetKeyInfoVMBase_ChallengePwdTooLong", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SetKeyInfoVMBase_KcBadKUSettings {
            get {
                return ResourceManager.GetString("SetKeyInfoVMBase_KcBadKUSettings", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SetKeyInfoVMBase_NoEccCurveSelected {
            get {
                return ResourceManager.GetString("SetKeyInfoVMBase_NoEccCurveSelected", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// NoKeyAlgAllowed and NoKeyAlgSelected differ only in their last word. Exact matching
        /// returns just the entry that was asked for.
        /// </summary>
        public static string SetKeyInfoVMBase_NoKeyAlgAllowed {
            get {
                return ResourceManager.GetString("SetKeyInfoVMBase_NoKeyAlgAllowed", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SetKeyInfoVMBase_NoKeyAlgSelected {
            get {
                return ResourceManager.GetString("SetKeyInfoVMBase_NoKeyAlgSelected", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SetKeyInfoVMBase_NoRsaLengthSelected {
            get {
                return ResourceManager.GetString("SetKeyInfoVMBase_NoRsaLengthSelected", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SetKeyInfoVMBase_NoStorageTypeSelected {
            get {
                return ResourceManager.GetString("SetKeyInfoVMBase_NoStorageTypeSelected", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SetKeyInfoVMBase_RepairErrors {
            get {
                return ResourceManager.GetString("SetKeyInfoVMBase_RepairErrors", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// ShowExpertItems and HideExpertItems above are labels only. Switching between them is
        /// decided by the caller, which reads whichever key it needs.
        /// </summary>
        public static string SetKeyInfoVMBase_ShowExpertItems {
            get {
                return ResourceManager.GetString("SetKeyInfoVMBase_ShowExpertItems", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SetKeyInfoVMBase_ShowExpertItemsFailed {
            get {
                return ResourceManager.GetString("SetKeyInfoVMBase_ShowExpertItemsFailed", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// StorageTypes_ labels are read independently. A missing one gives an empty string while
        /// the others still show text.
        /// </summary>
        public static string StorageTypes_SymeLor {
            get {
                return ResourceManager.GetString("StorageTypes_SymeLor", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string StorageTypes_None {
            get {
                return ResourceManager.GetString("StorageTypes_None", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string StorageTypes_OtherSmartCard {
            get {
                return ResourceManager.GetString("StorageTypes_OtherSmartCard", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string StorageTypes_Software {
            get {
                return ResourceManager.GetString("StorageTypes_Software", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The SubsequentCertItemsEditVMBase_GoNextAsync_ keys are four separate entries. Any
        /// ordering between the messages they carry comes from the caller.
        /// </summary>
        public static string SubsequentCertItemsEditVMBase_GoNextAsync_CardNotAllowed {
            get {
                return ResourceManager.GetString("SubsequentCertItemsEditVMBase_GoNextAsync_CardNotAllowed", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SubsequentCertItemsEditVMBase_GoNextAsync_EnterPinFromNewCard {
            get {
                return ResourceManager.GetString("SubsequentCertItemsEditVMBase_GoNextAsync_EnterPinFromNewCard", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SubsequentCertItemsEditVMBase_GoNextAsync_GeneratingRequest {
            get {
                return ResourceManager.GetString("SubsequentCertItemsEditVMBase_GoNextAsync_GeneratingRequest", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SubsequentCertItemsEditVMBase_GoNextAsync_GeneratingRequestError {
            get {
                return ResourceManager.GetString("SubsequentCertItemsEditVMBase_GoNextAsync_GeneratingRequestError", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// This identifier and key contain non-ASCII letters. The source file and the resource file
        /// must keep these characters identical, because lookup compares the key string character
        /// by character and a different encoding or Unicode normalization produces a key that
        /// GetString treats as absent.
        /// </summary>
        public static string SubsequentCertItemsEditVMBase_SelectCardAsync_NačítáníČipovýchKaret {
            get {
                return ResourceManager.GetString("SubsequentCertItemsEditVMBase_SelectCardAsync_NačítáníČipovýchKaret", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The key is spelled SummarryReqInfoVMBase with a double r, unlike the
        /// SummaryReqInfoVMBase keys that follow. Each spelling needs its own entry.
        /// </summary>
        public static string SummarryReqInfoVMBase_ChallengePwd {
            get {
                return ResourceManager.GetString("SummarryReqInfoVMBase_ChallengePwd", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoView_BtnCreateReq {
            get {
                return ResourceManager.GetString("SummaryReqInfoView_BtnCreateReq", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoView_PageDesc {
            get {
                return ResourceManager.GetString("SummaryReqInfoView_PageDesc", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoView_Title {
            get {
                return ResourceManager.GetString("SummaryReqInfoView_Title", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// SummaryReqInfoVM_Mandant and SummaryReqInfoVM_Mandatar differ by a few letters and are
        /// separate keys.
        /// </summary>
        public static string SummaryReqInfoVM_Mandant {
            get {
                return ResourceManager.GetString("SummaryReqInfoVM_Mandant", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVM_Mandatar {
            get {
                return ResourceManager.GetString("SummaryReqInfoVM_Mandatar", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_CardReader {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_CardReader", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// CardWillBeChoosedWhileCreating is spelled as shown, and the resource entry must match it
        /// exactly.
        /// </summary>
        public static string SummaryReqInfoVMBase_CardWillBeChoosedWhileCreating {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_CardWillBeChoosedWhileCreating", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_ContainerName {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_ContainerName", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_CreateRequestFailed {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_CreateRequestFailed", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_EccCurveType {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_EccCurveType", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_Ekus {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_Ekus", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The three GeneratingReq keys differ only in their suffix. A missing specific variant
        /// gives an empty string rather than the general text.
        /// </summary>
        public static string SummaryReqInfoVMBase_GeneratingReqGeneral {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_GeneratingReqGeneral", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_GeneratingReqKC {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_GeneratingReqKC", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_GeneratingReqQC {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_GeneratingReqQC", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_GettingsScInfo {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_GettingsScInfo", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_InsertCardRequest {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_InsertCardRequest", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The message text is returned without a card list. Any names shown after it come from the
        /// caller.
        /// </summary>
        public static string SummaryReqInfoVMBase_InsertOneOfThisCards {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_InsertOneOfThisCards", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_KeyAlg {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_KeyAlg", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// KeyDetailsTitleKc and KeyDetailsTitleKcAuth are separate entries; the shorter key is not
        /// treated as a prefix of the longer one.
        /// </summary>
        public static string SummaryReqInfoVMBase_KeyDetailsTitleKc {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_KeyDetailsTitleKc", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_KeyDetailsTitleKcAuth {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_KeyDetailsTitleKcAuth", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_KeyGenFlags {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_KeyGenFlags", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_KeyInfoTitleClassic {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_KeyInfoTitleClassic", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_KeyInfoTitleMandate {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_KeyInfoTitleMandate", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_KeyInfoTitleQc {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_KeyInfoTitleQc", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// KeySpec, KeySpecSign and KeySpecSignDecrypt are three independent lookups that share
        /// only the start of their names.
        /// </summary>
        public static string SummaryReqInfoVMBase_KeySpec {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_KeySpec", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_KeySpecSign {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_KeySpecSign", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_KeySpecSignDecrypt {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_KeySpecSignDecrypt", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_KeyUsage {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_KeyUsage", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// NoSmartCardFound, NoSmartCardSelected and NoSupportedCardFound are separate messages. A
        /// missing one does not fall back to a sibling.
        /// </summary>
        public static string SummaryReqInfoVMBase_NoSmartCardFound {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_NoSmartCardFound", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_NoSmartCardSelected {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_NoSmartCardSelected", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_NoSupportedCardFound {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_NoSupportedCardFound", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_PageTitle {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_PageTitle", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_ProviderName {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_ProviderName", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_ReqSubject {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_ReqSubject", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_ReqType {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_ReqType", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// RequiredReaderNoCardPart1 and Part2 are read separately, like every Part pair in the
        /// class.
        /// </summary>
        public static string SummaryReqInfoVMBase_RequiredReaderNoCardPart1 {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_RequiredReaderNoCardPart1", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_RequiredReaderNoCardPart2 {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_RequiredReaderNoCardPart2", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_RsaKeyLength {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_RsaKeyLength", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_San {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_San", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// ScNotSupportedPart1 through Part5 are five independent keys. Nothing here joins them, so
        /// a caller that uses all of them must read each one and may get a mix of translated,
        /// neutral and empty parts.
        /// </summary>
        public static string SummaryReqInfoVMBase_ScNotSupportedPart1 {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_ScNotSupportedPart1", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_ScNotSupportedPart2 {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_ScNotSupportedPart2", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_ScNotSupportedPart3 {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_ScNotSupportedPart3", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_ScNotSupportedPart4 {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_ScNotSupportedPart4", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_ScNotSupportedPart5 {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_ScNotSupportedPart5", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// ScTipPart1 through Part4 follow the same rule as the ScNotSupported parts above: each is
        /// looked up on its own, and any missing part yields an empty string.
        /// </summary>
        public static string SummaryReqInfoVMBase_ScTipPart1 {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_ScTipPart1", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_ScTipPart2 {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_ScTipPart2", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_ScTipPart3 {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_ScTipPart3", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_ScTipPart4 {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_ScTipPart4", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// SummaryReqInfoVMBase_SendCertInZip and SetKeyInfoView_SendCertInZip above share a suffix
        /// but are separate entries.
        /// </summary>
        public static string SummaryReqInfoVMBase_SendCertInZip {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_SendCertInZip", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_SigningAlg {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_SigningAlg", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_SmartCardSearching {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_SmartCardSearching", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// SubjectInfoKc lacks the Title word found in the other SubjectInfo keys below. Each key
        /// must be copied into the resources as spelled here.
        /// </summary>
        public static string SummaryReqInfoVMBase_SubjectInfoKc {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_SubjectInfoKc", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_SubjectInfoTitleKcAuth {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_SubjectInfoTitleKcAuth", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_SubjectInfoTitleMandate {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_SubjectInfoTitleMandate", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string SummaryReqInfoVMBase_SubjectInfoTitleQc {
            get {
                return ResourceManager.GetString("SummaryReqInfoVMBase_SubjectInfoTitleQc", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The prefix is spelled SuumaryReqInfoVM with a double u, and the lookup requires the same
        /// spelling in the resource entry.
        /// </summary>
        public static string SuumaryReqInfoVM_Ikmpsv {
            get {
                return ResourceManager.GetString("SuumaryReqInfoVM_Ikmpsv", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Test is read like Dev and Prod; the getter only returns text and does nothing else.
        /// </summary>
        public static string Test {
            get {
                return ResourceManager.GetString("Test", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// UNDEF is separate from Ku_UNDEF_Tooltip. Each exists or is missing in the resources on
        /// its own.
        /// </summary>
        public static string UNDEF {
            get {
                return ResourceManager.GetString("UNDEF", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// UnexpectedError is an ordinary lookup. If the resources cannot be loaded at all, reading
        /// it throws just like any other property here, so it cannot serve as a last-resort message
        /// in that case.
        /// </summary>
        public static string UnexpectedError {
            get {
                return ResourceManager.GetString("UnexpectedError", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// UpgradeMsgYesNo_Part1 has no matching Part2 key in this class. Any remaining text a
        /// caller shows with it comes from elsewhere.
        /// </summary>
        public static string UpgradeMsgYesNo_Part1 {
            get {
                return ResourceManager.GetString("UpgradeMsgYesNo_Part1", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string UpgradeTitle {
            get {
                return ResourceManager.GetString("UpgradeTitle", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Validation_ keys return messages only. The rules they name are not checked by this
        /// class.
        /// </summary>
        public static string Validation_FieldIsRequired {
            get {
                return ResourceManager.GetString("Validation_FieldIsRequired", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The name gives a length range, but no length is checked here. The property returns only
        /// the stored message.
        /// </summary>
        public static string Validation_LengthFiveToTwenty {
            get {
                return ResourceManager.GetString("Validation_LengthFiveToTwenty", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The key spells Aphanumerical without an l. A resource entry with the usual spelling
        /// would not be found, and the property would return an empty string.
        /// </summary>
        public static string Validation_OnlyAphanumerical {
            get {
                return ResourceManager.GetString("Validation_OnlyAphanumerical", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string Validation_OnlyDigits {
            get {
                return ResourceManager.GetString("Validation_OnlyDigits", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// ValidationHelper_ birth-number keys are separate messages, each read independently with
        /// the same culture rule.
        /// </summary>
        public static string ValidationHelper_BirthNumberBadYear {
            get {
                return ResourceManager.GetString("ValidationHelper_BirthNumberBadYear", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ValidationHelper_BirthNumberInvalidDay {
            get {
                return ResourceManager.GetString("ValidationHelper_BirthNumberInvalidDay", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ValidationHelper_BirthNumberInvalidMonth {
            get {
                return ResourceManager.GetString("ValidationHelper_BirthNumberInvalidMonth", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ValidationHelper_BirthNumberIsRequired {
            get {
                return ResourceManager.GetString("ValidationHelper_BirthNumberIsRequired", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ValidationHelper_BirthNumberMaxLength {
            get {
                return ResourceManager.GetString("ValidationHelper_BirthNumberMaxLength", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The NotDivisible message is plain text. Any arithmetic check it describes takes place
        /// outside this class.
        /// </summary>
        public static string ValidationHelper_BirthNumberNotDivisible {
            get {
                return ResourceManager.GetString("ValidationHelper_BirthNumberNotDivisible", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ValidationHelper_BirthNumberOnlyDigits {
            get {
                return ResourceManager.GetString("ValidationHelper_BirthNumberOnlyDigits", resourceCulture) ?? string.Empty;
            }
        }
        
        public static string ValidationHelper_InvalidDate {
            get {
                return ResourceManager.GetString("ValidationHelper_InvalidDate", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The key spells FOrbidden with a capital O, and case-sensitive lookup requires the
        /// resource entry to match.
        /// </summary>
        public static string ValidationHelper_PersonalIdEndIsFOrbidden {
            get {
                return ResourceManager.GetString("ValidationHelper_PersonalIdEndIsFOrbidden", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// This key contains non-ASCII letters and ends in a digit, both part of the literal. The
        /// resource entry must match character for character. Any placeholder inside the value is
        /// returned unformatted for the caller to fill in.
        /// </summary>
        public static string ViewCertificate_PřiZobrazováníCertifikátuDošloKChybě0 {
            get {
                return ResourceManager.GetString("ViewCertificate_PřiZobrazováníCertifikátuDošloKChybě0", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// The update-check wait message resolves in the culture active when it is read, like every
        /// other property.
        /// </summary>
        public static string WaitDlg_UpdateCheckMsg {
            get {
                return ResourceManager.GetString("WaitDlg_UpdateCheckMsg", resourceCulture) ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Yes, Btn_Yes, btn_YES_SHOW and MsgDialogsService_Yes are four independent keys, so each
        /// can carry its own text or fall back to neutral text or an empty string without affecting
        /// the others.
        /// </summary>
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture) ?? string.Empty;
            }
        }
    }
}
