/*
 * Maps rows of TBL_FILIAIS_LOCAL_RETIRADA through LINQ to SQL, one pickup address per item and
 * branch. Unlike the other tables in this document, LocalRetirada does not implement
 * IEntidadeBase. A second, unmapped class flattens the address for a grid and adds the city name
 * and UF.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Filial
{
    [Table(Name = "TBL_FILIAIS_LOCAL_RETIRADA")]
    public class LocalRetirada
    {
        /// <summary>
        /// IsDbGenerated, so the database assigns CD_ID on insert and LINQ to SQL reads it back
        /// into CodigoId. Any value set beforehand is not sent.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, IsDbGenerated = true)]
        public int CodigoId { get; set; }

        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        /// <summary>
        /// Nullable like NumeroRetirada, so an address without a city or number reads as null
        /// rather than 0.
        /// </summary>
        [Column(Name = "CD_CIDADE_RETIRADA")]
        public int? CodigoCidadeRetirada { get; set; }

        [Column(Name = "DS_ENDERECO_RETIRADA")]
        public string EnderecoRetirada { get; set; }

        [Column(Name = "DS_BAIRRO_RETIRADA")]
        public string BairroRetirada { get; set; }

        [Column(Name = "DS_LETRA_RETIRADA")]
        public string LetraRetirada { get; set; }

        /// <summary>
        /// The CEP and the postal box are strings, so leading zeros survive. Nothing here checks
        /// their format.
        /// </summary>
        [Column(Name = "NR_CEP_RETIRADA")]
        public string CepRetirada { get; set; }

        [Column(Name = "NR_CAIXAPOSTAL_RETIRADA")]
        public string CaixaPostalRetirada { get; set; }

        [Column(Name = "NR_NUMERO_RETIRADA")]
        public int? NumeroRetirada { get; set; }

        [Column(Name = "DS_COMPLEMENTO_RETIRADA")]
        public string ComplementoRetirada { get; set; }

        /// <summary>
        /// A single string holds either CPF or CNPJ, with no separate type flag.
        /// </summary>
        [Column(Name = "NR_CPFCNPJ")]
        public string CpfCnpj { get; set; }
    }

    /// <summary>
    /// Has no Table or Column attributes, so LINQ to SQL does not map it. Every value, including
    /// NomeCidade and UfCidade, which LocalRetirada lacks, must be filled by the code that builds
    /// it.
    /// </summary>
    public class LocalRetiradaDataGridView
    {
        public int CodigoItem { get; set; }
        public string CepRetirada { get; set; }
        public string EnderecoRetirada { get; set; }
        public string BairroRetirada { get; set; }
        public int? NumeroRetirada { get; set; }
        public string ComplementoRetirada { get; set; }
        public int? CodigoCidadeRetirada { get; set; }
        public string NomeCidade { get; set; }
        public string UfCidade { get; set; }
    }
}
