/*
 * Shape of a row from SEL_ACC_PDVS, a client or point of sale. Each property is bound by a Field
 * attribute to a source name that often differs from the property name. For example, VendedorNome
 * maps to nomeVendedor and VendedorCodigo maps to codigoVendedor.
 */
using Mivorio.Empresarial.Repository.Resources.Attributes;

namespace Mivorio.Empresarial.Entities.RALSAREX.Integracao
{
    /// <summary>
    /// Table and Field here are the repository's own attributes, not the System.Data.Linq.Mapping
    /// ones used by the mapped entity classes.
    /// </summary>
    [Table("SEL_ACC_PDVS")]
    public class Cliente
    {
        [Field("codigoCliente")]
        public string Codigo { get; set; }

        [Field("razaoSocial")]
        public string RazaoSocial { get; set; }

        [Field("nomeFantasia")]
        public string NomeFantasia { get; set; }

        [Field("pais")]
        public string Pais { get; set; }

        [Field("regiao")]
        public string Regiao { get; set; }

        [Field("uf")]
        public string Uf { get; set; }

        [Field("cidade")]
        public string Cidade { get; set; }

        [Field("bairro")]
        public string Bairro { get; set; }

        [Field("endereco")]
        public string Endereco { get; set; }

        [Field("grupo")]
        public string Grupo { get; set; }

        [Field("classificacao")]
        public string Classificacao { get; set; }

        [Field("nomeVendedor")]
        public string VendedorNome { get; set; }

        /// <summary>
        /// The registration date is kept as a string, and this class does no date parsing.
        /// </summary>
        [Field("dataCadastro")]
        public string DataCadastro { get; set; }

        [Field("status")]
        public string Status { get; set; }

        [Field("cep")]
        public string Cep { get; set; }

        [Field("contato")]
        public string Contato { get; set; }

        [Field("codigoVendedor")]
        public string VendedorCodigo { get; set; }
    }
}
