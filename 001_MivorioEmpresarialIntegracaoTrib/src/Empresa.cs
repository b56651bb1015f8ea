/*
 * Plain data holder for a company and branch pair, its duplicate configuration codes, and an
 * optional automated daily integration setting.
 */
using System;

namespace Mivorio.Empresarial.IntegracaoTributario
{
    public class Empresa
    {
        public int Codigo;
        public int CodigoFilial;
        public int ConfiguracaoDuplicatas;
        public int ConfiguracaoDuplicatasAgrupadas;
        /// <summary>
        /// Null means no daily time is set.
        /// </summary>
        public TimeSpan? HoraIntegracaoDiaria;
        public bool UsaIntegracaoAutomatizada;
    }
}
