/*
 * Maps rows of TBL_EMPRESAS_FILIAIS_SERIE_NFSE_AIDF through LINQ to SQL. Each row ties a company,
 * branch and series code to registry data: type, municipal registration, sequence, RPS number,
 * verification code and a total quantity, plus audit columns.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Filial
{
    [Table(Name = "TBL_EMPRESAS_FILIAIS_SERIE_NFSE_AIDF")]
    public class AidfSerieNota : IEntidadeBase
    {
        /// <summary>
        /// The key is not IsDbGenerated, so the caller supplies CD_ID on insert.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_SERIE_AIDF")]
        public int CodigoSerie { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        /// <summary>
        /// Mapped as string, unlike the integer sequence and RPS columns, so it is not restricted
        /// to digits here.
        /// </summary>
        [Column(Name = "CD_TIPO_REGISTRO_AIDF")]
        public string CodigoTipoRegistro { get; set; }

        [Column(Name = "NR_INSCRICAO_EMPRESA_AIDF")]
        public string InscricaoMunicipalEmpresa { get; set; }

        [Column(Name = "NR_SEQUENCIAL_AIDF")]
        public int NumeroSequencial { get; set; }

        [Column(Name = "NR_RPS_AIDF")]
        public int NumeroRps { get; set; }

        [Column(Name = "NR_COD_VERIFICACAO_AIDF")]
        public string CodigoVerificacao { get; set; }

        /// <summary>
        /// An int column like NumeroSequencial and NumeroRps. Nothing in this class relates these
        /// numbers to each other.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE_TOTAL_AIDF")]
        public int NumeroQuantidadeTotal { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
    }
}
