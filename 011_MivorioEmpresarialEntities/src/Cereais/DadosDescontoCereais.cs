/*
 * Maps discount rows through LINQ to SQL column attributes, keyed by CD_DESCONTO, but the class
 * has no Table attribute, so it is not bound to a table by itself. Besides the description and
 * weight flag, it also holds a tolerance, a base discount code, a sign number, and audit dates and
 * users.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Cereais
{
    public class DadosDescontoCereais
    {
        [Column(Name = "CD_DESCONTO", IsPrimaryKey = true)]
        public int CodigoDesconto { get; set; }

        [Column(Name = "DS_DESCONTO")]
        public string DescricaoDesconto { get; set; }

        [Column(Name = "X_UTILIZA_PESO")]
        public bool UtilizaPeso { get; set; }

        [Column(Name = "NR_TOLERANCIA")]
        public decimal NumeroTolerancia { get; set; }

        /// <summary>
        /// Non-nullable int, so a row read into this type must supply a value for CD_DESCONTO_BASE.
        /// </summary>
        [Column(Name = "CD_DESCONTO_BASE")]
        public int CodigoDescontoBase { get; set; }

        [Column(Name = "NR_SINAL")]
        public int NumeroSinal { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuarioCadastrou { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }
    }
}
