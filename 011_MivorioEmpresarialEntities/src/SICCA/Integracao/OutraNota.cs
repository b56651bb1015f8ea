/*
 * Row shape for SEL_SICCA_OUTRAS_NF, read through the repository Table and Field attributes. Each
 * Field string names the source column a property is filled from. The Table attribute is given an
 * empty RepositoryType array. The properties match Venda one for one, except for the table name
 * and the column behind Lancamento.
 */
using Mivorio.Empresarial.Repository.Resources.Attributes;
using Mivorio.Empresarial.Repository.Resources.Enums;
using System;

namespace Mivorio.Empresarial.Entities.SICCA.Integracao
{
    [Table("SEL_SICCA_OUTRAS_NF", new RepositoryType[] {  })]
    public class OutraNota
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

        // Mapped as bool from X_AGROTOXICO, unlike EntradaSaida, which stays a string.
        [Field("X_AGROTOXICO")]
        public bool IsAgrotoxico { get; set; }

        [Field("Documento")]
        public int Documento { get; set; }

        // Lancamento is filled from CD_NOTA here, whereas Venda fills the same property from
        // CD_LANCAMENTO. Code that reads both types through Lancamento therefore gets different
        // source columns.
        [Field("CD_NOTA")]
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

        // RegistroMinisterioAgricultura is an int read from RegistroMinAgricultura, so the
        // property and column names differ.
        [Field("RegistroMinAgricultura")]
        public int RegistroMinisterioAgricultura { get; set; }

        [Field("Quantidade")]
        public decimal Quantidade { get; set; }

        // EmbalagemCodigo is filled from the Embalagem column, and the Field string, not the
        // property name, is what must match the source.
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
