/*
 * Describes one prescription for two consumers. JsonProperty members form the serialized payload,
 * including the nested Endereco, Georreferenciamento and a Diagnosticos list. DisplayName and
 * Display(Order) title and order the columns of a grid, and Browsable(false) hides payload-only
 * fields from it. Members tagged JsonIgnore, such as company, branch, contact and processing
 * fields, exist only locally. The technical-responsibility document is the one member that
 * reshapes its value: it pads on write and inserts a hyphen on read.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations; //Atributo para dar nome aos títulos dos campos do grid
using System.ComponentModel;
using Mivorio.Empresarial.Utilitarios.Enums.Integracoes;

namespace Mivorio.Empresarial.Dominio.Entidades.Cidasc
{
    public class Receituario
    {
        /// <summary>
        /// Backing store for DocumentoResponsabilidadeTecnica, declared as a private auto-property;
        /// it keeps the padded form without the hyphen.
        /// </summary>
        private string _documentoResponsabilidadeTecnica { get; set; }
        [Browsable(false)]
        [JsonProperty(PropertyName = "nrArtTrt")]
        public string DocumentoResponsabilidadeTecnica
        {
            get
            {
                // Splits off the last character behind a hyphen, so a stored "00012345" reads as
                // "0001234-5". Null, empty or whitespace reads as an empty string.
                if (!string.IsNullOrWhiteSpace(_documentoResponsabilidadeTecnica))
                    return $"{_documentoResponsabilidadeTecnica.Substring(0,_documentoResponsabilidadeTecnica.Length - 1)}-{_documentoResponsabilidadeTecnica.Substring(_documentoResponsabilidadeTecnica.Length - 1)}";
                else
                    return "";
            }
            set
            {
                // Null and empty pass through. Anything else is left-padded with zeros to at least
                // eight characters, so "12345" is stored as "00012345"; longer values are kept
                // whole.
                _documentoResponsabilidadeTecnica = string.IsNullOrEmpty(value) ? value : value.PadLeft(8, '0');
            }
        }
        [Browsable(false)]
        [JsonProperty(PropertyName = "cdMunicipioIbge")]
        public string CodigoMunicipioIbgeProdutor { get; set; }

        [Browsable(false)]
        [JsonProperty(PropertyName = "cdNomeComumEspecieVegetal")]
        public string CodigoNomeComumEspecieVegetal { get; set; }

        /// <summary>
        /// Display orders run 0 to 11 across the visible columns, with Empresa and Filial at 5 and
        /// 6, between Crea Técnico and Registro.
        /// </summary>
        [Display(Order = 0)]
        [DisplayName("Lançamento")]
        [JsonIgnore]
        public int CodigoLancamento { get; set; }

        [Browsable(false)]
        [JsonProperty(PropertyName = "endereco")]
        public Endereco Endereco { get; set; }

        [Browsable(false)]
        [JsonProperty(PropertyName = "georreferenciamento")]
        public Georreferenciamento Georreferenciamento { get; set; }

        [Browsable(false)]
        [JsonProperty(PropertyName = "listaDiagnosticos")]
        public List<Diagnosticos> Diagnosticos { get; set; }

        [Display(Order = 5)]
        [DisplayName("Empresa")]
        [JsonIgnore]
        public int CodigoEmpresa { get; set; }

        [Display(Order = 6)]
        [DisplayName("Filial")]
        [JsonIgnore]
        public int CodigoFilial { get; set; }

        [Browsable(false)]
        [JsonIgnore]
        public int CodigoCliente { get; set; }

        [JsonIgnore]
        public ETipoDocumentoResponsabilidadeTecnica TipoDocumentoResponsabilidadeTecnica { get; set; }
        
        /// <summary>
        /// Nullable, so a prescription can lack a local code; unlike NumeroReceituario, it is never
        /// serialized.
        /// </summary>
        [JsonIgnore]
        public int? CodigoReceituario { get; set; }

        [Display(Order = 1)]
        [DisplayName("Cód. Material")]
        [JsonIgnore]
        public int CodigoMaterial { get; set; }

        [Display(Order = 2)]
        [DisplayName("Material")]
        [JsonIgnore]
        public string DescricaoMaterial { get; set; }

        [Display(Order = 3)]
        [DisplayName("Responsável Técnico")]
        [JsonIgnore]
        public string ResponsavelTecnico { get; set; }

        [JsonIgnore]
        public string CpfResponsavelTecnicoFormatado { get; set; }

        /// <summary>
        /// From here through DocumentoProdutor, columns appear both in the grid and in the payload.
        /// The Display members before and after these are local only.
        /// </summary>
        [Display(Order = 4)]
        [DisplayName("Crea Técnico")]
        [JsonProperty(PropertyName = "creaSC")]
        public string CreaSC { get; set; }

        [Display(Order = 7)]
        [DisplayName("Registro")]
        [JsonProperty(PropertyName = "nrRegistro")]
        public int Registro { get; set; }

        [Display(Order = 8)]
        [DisplayName("Receituário")]
        [JsonProperty(PropertyName = "nrReceituario")]
        public long? NumeroReceituario { get; set; }

        [Display(Order = 9)]
        [DisplayName("Emissão")]
        [JsonProperty(PropertyName = "dtEmissao")]
        public DateTime? DataEmissao { get; set; }

        [Display(Order = 10)]
        [DisplayName("Documento Produtor")]
        [JsonProperty(PropertyName = "nrDocumentoProdutor")]
        public string DocumentoProdutor { get; set; }

        [Browsable(false)]
        [JsonProperty(PropertyName = "nmProdutor")]
        public string NomeProdutor { get; set; }

        [JsonIgnore]
        public string EmailProdutor { get; set; }
        [JsonIgnore]
        public string DddCelularProdutor { get; set; }
        [JsonIgnore]
        public string CelularProdutor { get; set; }
        [JsonIgnore]
        public decimal? LatitudeProdutor { get; set; }
        [JsonIgnore]
        public decimal? LongitudeProdutor { get; set; }

        [Browsable(false)]
        [JsonProperty(PropertyName = "nmPropriedade")]
        public string Propriedade { get; set; }

        [Display(Order = 11)]
        [DisplayName("Origem Lançamento")]
        [JsonIgnore]
        public string OrigemLancamento { get; set; }

        [JsonIgnore]
        public int CodigoUsuarioProcessamento { get; set; }

        /// <summary>
        /// Leaves every member at its default; the nested objects and the Diagnosticos list stay
        /// null until assigned.
        /// </summary>
        public Receituario()
        {
        }
    }
}
