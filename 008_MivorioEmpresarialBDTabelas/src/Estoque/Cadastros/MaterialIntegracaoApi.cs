/*
 * Maps TBL_MATERIAL_INTEGRACOES_API rows for LinqToDB. Each row ties a local material, per company
 * and branch, to its code on an external platform. It also stores the category, an active flag,
 * integration dates and the platform type.
 */
using LinqToDB;
using LinqToDB.Mapping;
using Mivorio.Empresarial.BD.Enumeradores;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros
{
    [Table(Name = "TBL_MATERIAL_INTEGRACOES_API")]
    public class MaterialIntegracaoApi
    {
        /// <summary>
        /// 64-bit key left out of INSERT statements, so the database assigns it.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true)]

        public long CoigoId { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        [Column(Name = "CD_FILIAL")]

        public int CodigoFilial { get; set; }
        [Column(Name = "CD_MATERIAL")]

        public int CodigoMaterial { get; set; }
        /// <summary>
        /// Nullable, so a row may hold no external code.
        /// </summary>
        [Column(Name = "CD_MATERIAL_API")]

        public int? CodigoMaterialApi { get; set; }
        [Column(Name = "CD_CATEGORIA")]

        public int? CodigoCategoria { get; set; }
        [Column(Name = "X_ATIVO")]

        public bool Ativo { get; set; }
        [Column(Name = "DT_INTEGRACAO")]

        public DateTime DataIntegracao { get; set; }
        /// <summary>
        /// The stock integration date is kept separately and may be null, while DataIntegracao is
        /// required.
        /// </summary>
        [Column(Name = "DT_INTEGRACAO_ESTOQUE")]
        public DateTime? DataIntegracaoEstoque { get; set; }
        /// <summary>
        /// Read and written through the ETipoPlataformaIntegracao enum rather than a raw number.
        /// </summary>
        [Column(Name = "NR_PLATAFORMA_INTEGRACAO")]
        public ETipoPlataformaIntegracao NumeroPlataformaIntegracao { get; set; }
    }
}
