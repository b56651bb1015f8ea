using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Filial
{
    /// <summary>
    /// Maps rows of TBL_EMPRESAS_FILIAIS_SERIE_NOTAS through LINQ to SQL. Each row is a series code
    /// per company, with species, DANFE series number, sales note name, a retroactive entry flag
    /// and audit columns.
    /// </summary>
    [Table(Name = "TBL_EMPRESAS_FILIAIS_SERIE_NOTAS")]
    public class SerieNota : IEntidadeBase
    {
        /// <summary>
        /// Not IsDbGenerated, so CD_SERIE must be set before insert.
        /// </summary>
        [Column(Name = "CD_SERIE", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "DS_ESPECIE_NF")]
        public string Especie { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        /// <summary>
        /// A string even though it holds a number, so leading zeros and letters are kept as stored.
        /// </summary>
        [Column(Name = "NR_SERIE_DANFE")]
        public string NumeroSerie { get; set; }

        [Column(Name = "DS_NOME_NOTA_VENDAS")]
        public string NomeNotaVenda { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        /// <summary>
        /// The X_ column is mapped to bool, so LINQ to SQL reads it as true or false.
        /// </summary>
        [Column(Name = "X_DIGITACAO_RETROATIVA")]
        public bool DigitacaoRetroativa { get; set; }
    }
}
