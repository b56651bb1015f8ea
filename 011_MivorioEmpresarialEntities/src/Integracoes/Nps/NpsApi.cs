/*
 * Maps TBL_NPS_API rows through LINQ to SQL attributes, keyed by CD_ID.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Nps
{
    using System;
    using System.Data.Linq.Mapping;

    [Table(Name = "TBL_NPS_API")]
    public class NpsApi
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_FORMULARIO")]
        public int CodigoFormulario { get; set; }

        [Column(Name = "DS_TITULO")]
        public string Titulo { get; set; }

        [Column(Name = "DS_TOKEN_INICIAL")]
        public string TokenInicial { get; set; }

        [Column(Name = "URL_FORMULARIO")]
        public string UrlFormulario { get; set; }

        /// <summary>
        /// Non-nullable DateTime: a NULL in these columns cannot be loaded into the property, so
        /// both dates must be filled.
        /// </summary>
        [Column(Name = "DT_INICIAL")]
        public DateTime DataInicial { get; set; }

        [Column(Name = "DT_FINAL")]
        public DateTime DataFinal { get; set; }

        /// <summary>
        /// The X_RESPONDIDO column maps to a bool and is read into the Repondido property.
        /// </summary>
        [Column(Name = "X_RESPONDIDO")]
        public bool Repondido { get; set; }
    }
}
