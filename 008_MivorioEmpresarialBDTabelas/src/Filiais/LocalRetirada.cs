/*
 * Maps TBL_FILIAIS_LOCAL_RETIRADA, the pickup address records of a branch: city, street, district,
 * number, postcode, state registration, tax number and a default flag, along with audit users and
 * dates. The city code links to a Cidade row through an association that LinqToDB resolves only
 * when a query uses or loads it.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Filiais
{
    [Table(Name = "TBL_FILIAIS_LOCAL_RETIRADA")]
    public class LocalRetirada
    {
        /// <summary>
        /// IsIdentity marks CD_ID as generated by the database, so inserts omit it and the new
        /// value must be read back, for example with InsertWithIdentity.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, IsIdentity = true)]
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

        [Column(Name = "CD_CIDADE_RETIRADA")]
        public int? CodigoCidadeRetirada { get; set; }

        [Column(Name = "DS_ENDERECO_RETIRADA")]
        public string EnderecoRetirada { get; set; }

        [Column(Name = "DS_BAIRRO_RETIRADA")]
        public string BairroRetirada { get; set; }

        [Column(Name = "DS_LETRA_RETIRADA")]
        public string LetraRetirada { get; set; }

        [Column(Name = "NR_CEP_RETIRADA")]
        public string CepRetirada { get; set; }

        [Column(Name = "NR_IE_RETIRADA")]
        public string InscricaoEstadual { get; set; }

        [Column(Name = "NR_NUMERO_RETIRADA")]
        public int? NumeroRetirada { get; set; }

        [Column(Name = "DS_COMPLEMENTO_RETIRADA")]
        public string ComplementoRetirada { get; set; }

        [Column(Name = "NR_CPFCNPJ")]
        public string CpfCnpj { get; set; }

        [Column(Name = "X_LOCAL_RETIRADA_PADRAO")]
        public bool LocalRetiradaPadrao { get; set; }

        /// <summary>
        /// Joins CodigoCidadeRetirada to Cidade.Codigo; when the city code is NULL there is no row
        /// to match, so Cidade stays null.
        /// </summary>
        [Association(ThisKey = "CodigoCidadeRetirada", OtherKey = "Codigo")]
        public Cidade Cidade { get; set; }
    }
}
