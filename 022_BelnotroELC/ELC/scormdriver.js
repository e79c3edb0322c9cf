// SCORM 1.2 driver: finds the LMS API adapter in a parent frame or the opener window and runs
// the SCO session (LMSInitialize, lesson status, LMSCommit, LMSFinish).
var scormApi = null;
var scormStarted = false;

function ScormFindApi(win) {
  var tries = 0;
  while (win.API == null && win.parent != null && win.parent != win && tries < 500) {
    tries++;
    win = win.parent;
  }
  return win.API;
}

function ScormGetApi() {
  if (scormApi == null) {
    scormApi = ScormFindApi(window);
    if (scormApi == null && window.opener != null) {
      scormApi = ScormFindApi(window.opener);
    }
  }
  return scormApi;
}

function ScormInitialize() {
  var api = ScormGetApi();
  if (api == null || scormStarted) {
    return false;
  }
  scormStarted = api.LMSInitialize("") == "true";
  if (scormStarted && api.LMSGetValue("cmi.core.lesson_status") == "not attempted") {
    api.LMSSetValue("cmi.core.lesson_status", "incomplete");
    api.LMSCommit("");
  }
  return scormStarted;
}

function ScormFinish() {
  if (!scormStarted) {
    return false;
  }
  var api = ScormGetApi();
  api.LMSSetValue("cmi.core.lesson_status", "completed");
  api.LMSCommit("");
  scormStarted = api.LMSFinish("") != "true";
  return !scormStarted;
}
