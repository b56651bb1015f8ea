/*
 * Maps one delivery address row of TBL_ENTIDADES_ENDERECO_ENTREGA for linq2db, tying it to an
 * entity through CodigoEntidade and CodigoItem as plain integer columns with no declared
 * association, so queries must join them explicitly. The Display names give each address field a
 * user-facing label.
 */
using LinqToDB.Mapping;
using System.ComponentModel.DataAnnotations;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_ENTIDADES_ENDERECO_ENTREGA")]
    public class EnderecoEntrega : TabelaBase
    {
        /// <summary>
        /// SkipOnInsert leaves CD_ID out of INSERT statements, so the database supplies the key and
        /// whatever the caller set here is ignored on insert; linq2db still uses it as the key for
        /// updates and deletes.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        [Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }

        [Column(Name = "CD_CIDADE_ENTREGA"), Display(Name = "Endereços de Entrega – Cidade")]
        public int CodigoCidade { get; set; }

        [Column(Name = "NR_CPFCNPJ"), Display(Name = "Endereços de Entrega – CPF")]
        public string CpfCnpj { get; set; }

        [Column(Name = "DS_BAIRRO_ENTREGA"), Display(Name = "Endereços de Entrega – Bairro")]
        public string Bairro { get; set; }

        [Column(Name = "DS_ENDERECO_ENTREGA"), Display(Name = "Endereços de Entrega – Endereco")]
        public string Endereco { get; set; }

        [Column(Name = "DS_LETRA_ENTREGA"), Display(Name = "Endereços de Entrega – Letra")]
        public string Letra { get; set; }

        [Column(Name = "NR_CEP_ENTREGA"), Display(Name = "Endereços de Entrega – CEP")]
        public string Cep { get; set; }

        [Column(Name = "NR_CAIXAPOSTAL_ENTREGA"), Display(Name = "Endereços de Entrega – Caixa Postal")]
        public string CaixaPostal { get; set; }

        [Column(Name = "NR_NUMERO_ENTREGA"), Display(Name = "Endereços de Entrega – Número")]
        public int NumeroEntrega { get; set; }

        [Column(Name = "DS_COMPLEMENTO_ENTREGA"), Display(Name = "Endereços de Entrega – Complemento")]
        public string Complemento { get; set; }
    }
}
