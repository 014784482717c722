/*
 * Callbacks a guide UI uses to report closing or a target click.
 */
using UnityEngine;
public interface GuideUIListener{
		void doUIClose();
		void doUIClickTarget();
}
