/*
 * Row of SEL_ACC_CADSITE describing a company site: CNPJ, description, location and status. Unlike
 * the padded string FilialCodigo in Compra, this one is an int read from CD_FILIAL.
 */
using Mivorio.Empresarial.Repository.Resources.Attributes;

namespace Mivorio.Empresarial.Entities.RALSAREX.Integracao
{
    [Table("SEL_ACC_CADSITE")]
    public class Empresa
    {
        /// <summary>
        /// The field named codigo fills the property called EmpresaCnpj.
        /// </summary>
        [Field("codigo")]
        public string EmpresaCnpj { get; set; }

        [Field("descricao")]
        public string Descricao { get; set; }

        [Field("uf")]
        public string Uf { get; set; }

        [Field("cidade")]
        public string Cidade { get; set; }

        [Field("bairro")]
        public string Bairro { get; set; }

        [Field("cep")]
        public string Cep { get; set; }

        [Field("satus")]
        public string Status { get; set; }

        /// <summary>
        /// Código da Empresa + Código da Filial NÃO FORMATADO. ex.: 1100
        /// </summary>
        [Field("CD_FILIAL")]
        public int FilialCodigo { get; set; }
    }
}
