/*
 * Shapes the JSON exchanged through Newtonsoft.Json for locality, Agrotoxico and measure lookups
 * and for a ReceituarioTransmitido record with its diagnoses, address and GPS reading. The list
 * wrappers and their items pair JSON key names with Display order and DisplayName metadata.
 * ReceituarioTransmitido, Diagnosticos and Georreferenciamento reshape values inside their
 * accessors, so what Newtonsoft.Json writes can differ from what was assigned. Members marked
 * JsonIgnore live only in memory, and members with DefaultValueHandling.Ignore are left out of the
 * output while they hold their type's default.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;

namespace Mivorio.Empresarial.Dominio.Entidades.Cidasc
{
    /// <summary>
    /// Has no JsonProperty, so Newtonsoft.Json serializes the list under the property's own name,
    /// localidades; renaming the property renames that key.
    /// </summary>
    public class Localidades
    {

        public List<Localidade> localidades { get; set; }
    }

    public class Localidade
    {
        /// <summary>
        /// Display orders run 0 to 3 in declaration order. Each JsonProperty repeats the member
        /// name, so the JSON keys stay fixed even if the C# names change.
        /// </summary>
        [Display(Order = 0)]
        [DisplayName("Código IBGE")]
        [JsonProperty("nrCodigoIBGE")]
        public int nrCodigoIBGE { get; set; }

        [Display(Order = 1)]
        [DisplayName("Município")]
        [JsonProperty("nmMunicipio")]
        public string nmMunicipio { get; set; }


        [Display(Order = 2)]
        [DisplayName("Código Localidade")]
        [JsonProperty("idLocalidade")]
        public int idLocalidade { get; set; }


        [Display(Order = 3)]
        [DisplayName("Localidade")]
        [JsonProperty("nmlocalidade")]
        public string nmlocalidade { get; set; }
    }

    public class ReceituarioTransmitido
    {
        [JsonProperty("nrRegistro")]
        public int Registro { get; set; }


        [JsonProperty("creaSC")]
        public string CreaSC { get; set; }

        /// <summary>
        /// Private and without JsonProperty, so Newtonsoft.Json never writes it. It holds the
        /// zero-padded text that Art formats on read.
        /// </summary>
        private string art { get; set; }


        [JsonProperty("nrArt")]
        public string Art
        {
            get
            {
                if (string.IsNullOrEmpty(art))
                {
                    return "";
                }

                // Inserts a hyphen before the last character, so a stored "00012345" is returned
                // as "0001234-5".
                return art.Substring(0, (art.Length - 1)) + "-" + art.Substring((art.Length - 1));
            }
            // Left-pads to 8 characters with '0', and values of 8 or more characters pass through
            // unchanged. Null or empty is stored as is, and the getter turns it into "". Example:
            // "12345" is stored as "00012345".
            set { art = string.IsNullOrEmpty(value) ? value : value.PadLeft(8, '0'); }
        }

        [JsonProperty("nrReceituario")]
        public long NumeroReceituario { get; set; }
    }


    public class Agrotoxicos
    {
        public List<Agrotoxico> agrotoxicos { get; set; }
    }

    public class Agrotoxico
    {
        [JsonProperty("idAgrotoxico")]
        [Display(Order = 0)]
        [DisplayName("Código Agrotóxico")]
        public int idAgrotoxico { get; set; }

        [JsonProperty("nrRegistroMapa")]
        [Display(Order = 1)]
        [DisplayName("Reg. Minist. Agricultura")]
        public string nrRegistroMapa { get; set; }

        [JsonProperty("nmMarcaComercial")]
        [Display(Order = 2)]
        [DisplayName("Descrição Produto")]
        public string nmMarcaComercial { get; set; }

        [JsonProperty("csSituacao")]
        [Display(Order = 3)]
        [DisplayName("Situação")]
        public string csSituacao { get; set; }
    }

    public class AgrotoxicosMedidas
    {
        public List<AgrotoxicoMedida> agrotoxicoMedida { get; set; }
    }

    public class AgrotoxicoMedida
    {
        /// <summary>
        /// JsonIgnore makes Newtonsoft.Json skip this member despite its JsonProperty. This code
        /// and the sigla below are neither read from nor written to JSON, but their Display
        /// metadata still applies.
        /// </summary>
        [JsonIgnore]
        [Display(Order = 1)]
        [DisplayName("Código")]
        [JsonProperty("cdUnidadeMedida")]
        public int cdUnidadeMedida { get; set; }

        [JsonIgnore]
        [Display(Order = 2)]
        [DisplayName("Sigla")]
        [JsonProperty("sgUnidadeMedida")]
        public string sgUnidadeMedida { get; set; }

        /// <summary>
        /// Display order does not follow declaration order: this id is 0, the code 1, the sigla 2,
        /// dsDescricao 3 and nrValorUnitario 4.
        /// </summary>
        [Display(Order = 0)]
        [DisplayName("Código Medida Agrotóxico")]
        [JsonProperty("idAgrotoxicoMedida")]
        public int idAgrotoxicoMedida { get; set; }

        [Display(Order = 4)]
        [DisplayName("Valor Unitário")]
        [JsonProperty("nrValorUnitario")]
        public decimal nrValorUnitario { get; set; }

        [Display(Order = 3)]
        [DisplayName("Decrição")]
        [JsonProperty("dsDescricao")]
        public string dsDescricao { get; set; }
    }

    public class Diagnosticos
    {
        [JsonProperty("cdAgrotoxico")]
        public int Agrotoxico { get; set; }

        /// <summary>
        /// Newtonsoft.Json reads and writes this private field directly under cdPraga, bypassing
        /// the Praga setter, so a deserialized empty value stays empty. With
        /// DefaultValueHandling.Ignore, a null field is omitted from the output.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, PropertyName = "cdPraga")]
        private string praga;

        public string Praga {
            get { return praga; }
            // Null or empty becomes "0". Once Praga has been assigned, the field is never null and
            // cdPraga is always written.
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    praga = "0";
                }
                else
                {
                    praga = value;
                }
            }
        }

        [JsonProperty("cdUnidadeMedidaAdquirida")]
        public int UnidadeMedidaAdquirida { get; set; }

        /// <summary>
        /// Also serialized straight from the field, but without DefaultValueHandling, so a value
        /// that was never assigned is written as null rather than omitted.
        /// </summary>
        [JsonProperty("cdUnidadeMedidaArea")]
        private string unidadeMedidaArea;

        public string UnidadeMedidaArea {
            get
            {
                return unidadeMedidaArea;
            }
            // Same rule as Praga: null or empty is stored as "0".
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    unidadeMedidaArea = "0";
                }
                else
                {
                    unidadeMedidaArea = value;
                }
            }
        }

        [JsonProperty("cdUnidadeMedidaDosagem")]
        public int UnidadeMedidaDosagem { get; set; }

        [JsonProperty("qtAdquirida")]
        public decimal QuantidadeAdquirida { get; set; }

        /// <summary>
        /// Private and not serialized. It holds the area text with dots already replaced by commas.
        /// </summary>
        private string area { get; set; }

        [JsonProperty("qtArea")]
        public string Area {
            get
            {
                if (string.IsNullOrEmpty(area)) return "";

                // decimal.Parse and ToString both use the current culture, and non-numeric text
                // throws FormatException here. Under a culture with a comma decimal separator,
                // assigning "12.5" stores "12,5", which is returned as "12,50".
                return decimal.Parse(area).ToString("0.00");
            }
            set
            {
                // Null or empty is stored as "0", so after any assignment the getter returns a
                // formatted zero or number, never "".
                area = string.IsNullOrEmpty(value) ? "0" : value.Replace(".", ",");
            }
        }
        
        [JsonProperty("qtDosagem")]
        public decimal Dosagem { get; set; }

        [JsonProperty("nrIntervalo")]
        public string Intervalo { get; set; }

        [JsonProperty("dsDiagnostico")]
        public string Diagnostico { get; set; }

        [JsonProperty("dsModalidadeEpoca")]
        public string ModalidadeEpoca { get; set; }

        [JsonProperty("dsPrecaucao")]
        public string Precaucao { get; set; }

        /// <summary>
        /// DefaultValueHandling.Ignore omits these keys when the value is null. An empty string is
        /// still written.
        /// </summary>
        [JsonProperty("dsOrientacao", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Orientacao { get; set; }

        [JsonProperty("dsEPI", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Epi { get; set; }

        [JsonProperty("dsOutros", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Outros { get; set; }


        /// <summary>
        /// The JsonIgnore members below stay in memory only and never appear in the JSON.
        /// </summary>
        [JsonIgnore]
        public int? CodigoCultura { get; set; }

        [JsonIgnore]
        public string DescricaoCultura { get; set; }
        [JsonIgnore]
        public long NumeroRegistroMapaIbama { get; set; }
        [JsonIgnore]
        public int NumeroQuantidadeConsumida { get; set; }
    }

    public class Endereco
    {
        [JsonProperty("cdLocalidade")]
        public int Localidade { get; set; }

        /// <summary>
        /// Because this int uses DefaultValueHandling.Ignore, a TipoLogradouro of 0 is left out of
        /// the JSON. The same applies to null strings in the next three keys.
        /// </summary>
        [JsonProperty("cdTipoLogradouro", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int TipoLogradouro { get; set; }

        [JsonProperty("dsNumeroLogradouro", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string NumeroLogradouro { get; set; }

        [JsonProperty("dsComplementoLogradouro", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ComplementoLogradouro { get; set; }

        [JsonProperty("nrCepLogradouro", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string CepLogradouro { get; set; }

        /// <summary>
        /// These address parts and coordinates are kept locally and not serialized.
        /// </summary>
        [JsonIgnore]
        public int CodigoMunicipioIbge { get; set; }

        [JsonIgnore]
        public string Logradouro { get; set; }

        [JsonIgnore]
        public string Bairro { get; set; }

        [JsonIgnore]
        public decimal? Latitude { get; set; }

        [JsonIgnore]
        public decimal? Longitude { get; set; }
    }

    public class Georreferenciamento
    {
        /// <summary>
        /// The backing fields hold values exactly as assigned. The getters reformat them on every
        /// read, including when Newtonsoft.Json serializes.
        /// </summary>
        private string altitude;
        private string latitude;
        private string longitude;
        private string codigoLeituraGps;

        [JsonProperty("nrAltitude", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Altitude { get {
                // Keeps only the leading run of digits: "850,5 m" gives "850", and a value
                // starting with a non-digit, such as "-12", gives "". Null also gives "", which is
                // not the string default, so nrAltitude is still written.
                return Regex.Split(string.IsNullOrEmpty(altitude) ? "" : altitude, @"\D+")[0];

            }
            set { altitude = value; } }

        [JsonProperty("nrLatitude", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Latitude { get { 
                // Swaps dots for commas, so "-27.59" becomes "-27,59". Null stays null, and the
                // key is then omitted.
                return latitude?.Replace('.', ',');
            } set { latitude = value; } }

        [JsonProperty("nrLongitude", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Longitude { get { 
                return longitude?.Replace('.', ',');
            } set { longitude = value; } }

        [JsonProperty("cdLeituraGps", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string CodigoLeituraGps {
            get {
                // Applies the same dot-to-comma swap as the coordinates.
                return codigoLeituraGps?.Replace('.', ',');
           }
            set { codigoLeituraGps = value; }
        }
    }
}
