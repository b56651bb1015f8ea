/*
 * Maps between e-commerce status codes and the global status table, using the database context and
 * attributes on the StatusEcommerceIntegracao enum. The constructor resolves the context from the
 * IoC kernel and caches all status rows ordered by Codigo, so code lookups read that list rather
 * than the database.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Ninject;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Faturamento;
using Mivorio.Empresarial.Negocios.Faturamento.Enums;
using Mivorio.Empresarial.Negocios.Faturamento.Enumeradores;

namespace Mivorio.Empresarial.Negocios.Faturamento {
    public partial class StatusGlobalServico {
        private readonly BancoContextoBase _contexto;
        private readonly List<StatusGlobal> _statusGlobais;
        
        public StatusGlobalServico() {
            _contexto = IoC.Kernel.Get<BancoContexto>();
            _statusGlobais = BuscarStatusGlobais();
        }
        
        public List<long> ObterCodigosPedidosNaoFaturados() {
            return BuscarCodigosPedidosEcommerceStatusFaturado();
        }

        public int BuscarCodigoStatusIntegracaoEcommerce(int codigoStatusEcommerce) {
            return ValidarCodigoStatus(codigoStatusEcommerce);
        }
        
        /// <summary>
        /// The integracao flag picks the direction. False reads the attribute value of the enum
        /// member with that number; true finds the member whose Description text equals the number.
        /// </summary>
        public int BuscarCodigoStatusEcommerce(int codigoStatusEcommerce, bool integracao = false) {
            if (!integracao) {
                return RetornarDescricaoPorCodigo(codigoStatusEcommerce);
            }
            return BuscarCodigoEnumPorDescricao(codigoStatusEcommerce);
        }
        
        public List<StatusGlobal> BuscarStatusGlobais() {
            return _contexto.StatusGlobais.OrderBy(status => status.Codigo).ToList();
        }
        
        /// <summary>
        /// An unknown e-commerce code falls back to the first cached status, the one with the
        /// lowest Codigo, instead of failing.
        /// </summary>
        private int ValidarCodigoStatus(int codigo) {
            if (!_statusGlobais.Any(x => (int)x.CodigoStatusEcommerce == codigo)) {
                return _statusGlobais.FirstOrDefault().Codigo;
            }

            return _statusGlobais.FirstOrDefault(x => (int)x.CodigoStatusEcommerce == codigo).Codigo;
        }
        
        private int RetornarDescricaoPorCodigo(int codigoEnum) {
            // Takes the first constructor argument of the first custom attribute on the enum
            // member and parses it as an int.
            return int.Parse(typeof(StatusEcommerceIntegracao).GetMember(((StatusEcommerceIntegracao)codigoEnum).ToString()).FirstOrDefault().CustomAttributes.FirstOrDefault().ConstructorArguments.FirstOrDefault().Value.ToString());
        }
        
        private int BuscarCodigoEnumPorDescricao(int descricaoEnum) {
            var fieldMatch = typeof(StatusEcommerceIntegracao).GetFields()
                .SelectMany(f => f.GetCustomAttributes(typeof(DescriptionAttribute), false), (f, a) => new { Field = f, Att = a })
                .SingleOrDefault(a => ((DescriptionAttribute)a.Att).Description == descricaoEnum.ToString());

            // Returns 0 when no member's Description matches. SingleOrDefault throws if more than
            // one member matches.
            return fieldMatch != null ? fieldMatch.Field.GetRawConstantValue().GetHashCode() : 0;
        }
    }
}
