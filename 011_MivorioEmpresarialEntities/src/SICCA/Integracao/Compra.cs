/*
 * Carries one purchase line read from SEL_SICCA_COMPRAS, binding each property to the source
 * column named in its Field attribute. The attribute name often differs from the property name:
 * Lancamento comes from CD_ENTRADA, Item from CD_ITEM and Status from CD_STATUS. When tracing a
 * column, search by the attribute string. There is no logic, so values arrive as the source
 * returns them.
 */
using Mivorio.Empresarial.Repository.Resources.Attributes;
using Mivorio.Empresarial.Repository.Resources.Enums;
using System;

namespace Mivorio.Empresarial.Entities.SICCA.Integracao
{
    [Table("SEL_SICCA_COMPRAS")]
    public class Compra
    {
        #region Propriedades de integração com ERP

        [Field("Filial")]
        public int FilialCodigo { get; set; }

        [Field("Empresa")]
        public int EmpresaCodigo { get; set; }

        [Field("FilialDescricao")]
        public string FilialDescricao { get; set; }

        [Field("FilialCnpj")]
        public string FilialCnpj { get; set; }

        /// <summary>
        /// EntradaSaida is kept as the raw string from the source, and no allowed values are
        /// checked here.
        /// </summary>
        [Field("EntradaSaida")]
        public string EntradaSaida { get; set; }

        [Field("X_AGROTOXICO")]
        public bool IsAgrotoxico { get; set; }

        [Field("Documento")]
        public string Documento { get; set; }

        [Field("CD_ENTRADA")]
        public int Lancamento { get; set; }

        [Field("Emissao")]
        public DateTime Emissao { get; set; }

        /// <summary>
        /// Cliente is a string, while ClienteCodigo further down is the int code; the two are bound
        /// to different columns.
        /// </summary>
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

        [Field("Quantidade")]
        public decimal Quantidade { get; set; }

        [Field("Embalagem")]
        public int EmbalagemCodigo { get; set; }

        [Field("CD_ITEM")]
        public int Item { get; set; }

        [Field("CD_MATERIAL")]
        public int MaterialCodigo { get; set; }

        [Field("ClienteInscricao")]
        public string ClienteInscricao { get; set; }

        [Field("Serie")]
        public string Serie { get; set; }

        [Field("Receituario")]
        public string Receituario { get; set; }

        [Field("ClienteCodigo")]
        public int ClienteCodigo { get; set; }

        #endregion Propriedades de integração com ERP
    }
}
