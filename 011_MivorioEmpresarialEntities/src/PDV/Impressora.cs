/*
 * Maps one row of TBL_PDV_IMPRESSORAS to an object through System.Data.Linq.Mapping attributes,
 * with CD_IMPRESSORA as the column that identifies the row. The class also implements
 * IEntidadeBase. Several property names differ from their columns, so the Column attribute, not
 * the property name, decides what is read and written.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.PDV
{
    [Table(Name = "TBL_PDV_IMPRESSORAS")]
    public class Impressora : IEntidadeBase
    {
        /// <summary>
        /// Only this column has IsPrimaryKey, so Codigo alone identifies and tracks a row.
        /// </summary>
        [Column(Name = "CD_IMPRESSORA", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "DS_IMPRESSORA")]
        public string Nome { get; set; }

        [Column(Name = "NR_SERIE")]
        public string Serie { get; set; }

        [Column(Name = "CD_SERIE_NFCE")]
        public int SerieNFCE { get; set; }

        [Column(Name = "DS_CODIGO_NACIONAL_ECF")]
        public string CodigoNacionalECF { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        /// <summary>
        /// This is a non-nullable DateTime, so an unset value stays at DateTime.MinValue rather
        /// than null.
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "DS_MODELO_ECF")]
        public string Modelo { get; set; }

        [Column(Name = "DS_TIPO_ECF")]
        public string Tipo { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "X_SOLICITA_CPFCNPJ_PIN_PAD")]
        public bool SolicitaCpfCnpjPinPad { get; set; }
    }
}
