/*
 * Maps one row of the branch ecommerce configuration table through LINQ to SQL attributes, keyed
 * by company and branch. Chaves has no Column attribute, so it is not loaded from that table and
 * has to be filled separately.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using Mivorio.Ecommerce;
using Mivorio.Ecommerce.Enumeradores;

namespace Mivorio.Empresarial.IntegracaoEcommerce.Entidades
{
    [Table(Name = "TBL_EMPRESA_CONFIGURACAO_ECOMMERCE")]
    public class ConfiguracaoFilial
    {
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        /// <summary>
        /// Nullable, so a NULL column loads as null rather than as zero.
        /// </summary>
        [Column(Name = "CD_ALMOXARIFADO_PADRAO")]
        public int? CodigoAlmoxarifadoPadrao { get; set; }

        [Column(Name = "CD_VENDEDOR_PADRAO")]
        public int CodigoVendedorPadrao { get; set; }

        [Column(Name = "HR_INTEGRACAO_DIARIA")]
        public TimeSpan? HoraIntegracaoDiaria { get; set; }

        [Column(Name = "NR_TIPO_INTEGRADOR")]
        public TipoIntegrador Integrador { get; set; }

        [Column(Name = "X_INTEGRA_AUTOMATICAMENTE")]
        public bool IntegraAutomaticamente { get; set; }

        public List<ChaveApi> Chaves { get; set; }
    }
}
