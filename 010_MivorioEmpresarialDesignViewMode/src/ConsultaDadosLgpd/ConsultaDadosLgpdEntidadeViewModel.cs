/*
 * Holds a CPF typed into an LGPD data lookup screen. The Cpf setter stores the value, announces
 * the change and raises EventoAtualizarGrid with the raw text, and only then normalizes the stored
 * field, so listeners see the text before normalization.
 */
using System;
using Caliburn.Micro;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.LGPD.Eventos;
using Mivorio.Empresarial.Entities.LGPD.Interfaces;

namespace Mivorio.Empresarial.Design.ViewModels.ConsultaDadosLgpd
{
    public class ConsultaDadosLgpdEntidadeViewModel: Screen, ILGPDEventos
    {
        public event EventosLGPD.AtualizarGridEvento EventoAtualizarGrid;
        private string _cpf;

        public string Cpf
        {
            get { return _cpf; }
            set
            {
                _cpf = value;
                NotifyOfPropertyChange(()=> Cpf);
                EventoAtualizarGrid(Cpf);

                // Eleven characters with no dots or dashes are formatted, e.g. 12345678901 becomes
                // 123.456.789-01, and non-digits make the conversion fail and leave the text as
                // typed. Any other input is stripped of dots and dashes.
                if (Cpf.Length == 11)
                {
                    if (Cpf.Replace(".", "").Replace("-", "").Length == 11)
                    {
                        try
                        {
                            _cpf = Convert.ToUInt64(Cpf).ToString(@"000\.000\.000\-00");
                        }
                        catch
                        { }                        
                    }
                    else
                        _cpf=_cpf.Replace(".", "").Replace("-", "");
                }
                else
                    _cpf = _cpf.Replace(".", "").Replace("-", "");
            }
        }

        public ConsultaDadosLgpdEntidadeViewModel()
        {
        }   
    }
}
