/*
 * Lists the stored LGPD history of one entity: BuscarHistorico replaces the bound collection's
 * contents with the records the base class reads from the LGPD service.
 */
using System.Collections.Generic;
using Caliburn.Micro;
using Mivorio.Empresarial.BD.Tabelas.LGPD;

namespace Mivorio.Empresarial.Design.ViewModels.ConsultaDadosLgpd
{
    public class ConsultaDadosLgpdHistoricoViewModel : ConsultaDadosLgpdBase
    {
        private BindableCollection<Historico> _historico;
        
        public BindableCollection<Historico> Historico
        {
            get =>  _historico;
            set{ _historico = value; NotifyOfPropertyChange(()=>Historico);}
        }
        public ConsultaDadosLgpdHistoricoViewModel()
        {
            _historico = new BindableCollection<Historico>();
        }

        public void BuscarHistorico(int codigoEntidade)
        {
            // The same collection instance is cleared and refilled, so existing bindings stay
            // attached.
            Historico.Clear();
            Historico.AddRange(RetornarHistorico(codigoEntidade));
            Historico.Refresh();
        }
    }
}
