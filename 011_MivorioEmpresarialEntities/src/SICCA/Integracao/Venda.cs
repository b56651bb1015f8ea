/*
 * Row shape for SEL_SICCA_VENDAS, read through the repository Table and Field attributes. Each
 * Field string names the column a property is filled from. The Table attribute receives an empty
 * RepositoryType array. The properties mirror OutraNota one for one and differ only in the table
 * and in the column behind Lancamento, so a change to one type should be checked against the
 * other.
 */
using Mivorio.Empresarial.Repository.Resources.Attributes;
using Mivorio.Empresarial.Repository.Resources.Enums;
using System;

namespace Mivorio.Empresarial.Entities.SICCA.Integracao
{
    [Table("SEL_SICCA_VENDAS", new RepositoryType[] {  })]
    public class Venda
    {
        [Field("Filial")]
        public int FilialCodigo { get; set; }

        [Field("Empresa")]
        public int EmpresaCodigo { get; set; }

        [Field("FilialDescricao")]
        public string FilialDescricao { get; set; }

        [Field("FilialCnpj")]
        public string FilialCnpj { get; set; }

        [Field("EntradaSaida")]
        public string EntradaSaida { get; set; }

        [Field("X_AGROTOXICO")]
        public bool IsAgrotoxico { get; set; }

        [Field("Documento")]
        public int Documento { get; set; }

        // Filled from CD_LANCAMENTO, whereas OutraNota fills Lancamento from CD_NOTA.
        [Field("CD_LANCAMENTO")]
        public int Lancamento { get; set; }

        [Field("Serie")]
        public string Serie { get; set; }

        [Field("Emissao")]
        public DateTime Emissao { get; set; }

        [Field("Cliente")]
        public string Cliente { get; set; }

        [Field("ClienteCpfCnpj")]
        public string ClienteCpfCnpj { get; set; }

        [Field("ClienteEndereco")]
        public string ClienteEndereco { get; set; }

        [Field("ClienteRais")]
        public int ClienteRais { get; set; }

        [Field("CD_STATUS")]
        public int Status { get; set; }

        [Field("RegistroMinAgricultura")]
        public int RegistroMinisterioAgricultura { get; set; }

        // Quantidade is a decimal, so fractional quantities from the source keep their digits
        // through the mapping.
        [Field("Quantidade")]
        public decimal Quantidade { get; set; }

        [Field("Embalagem")]
        public int EmbalagemCodigo { get; set; }

        [Field("Receituario")]
        public int Receituario { get; set; }

        [Field("CD_ITEM")]
        public int Item { get; set; }

        [Field("CD_MATERIAL")]
        public int MaterialCodigo { get; set; }

        [Field("ClienteInscricao")]
        public string ClienteInscricao { get; set; }

        [Field("ClienteCodigo")]
        public int ClienteCodigo { get; set; }
    }
}
